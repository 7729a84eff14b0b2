/*
 * Single-player middle panel. It shows the icon and localized description of the race chosen in
 * the RacePicker and passes that race to the play button, which locks if the race is unowned.
 * GetRaces returns a one-element list read from the picker, not from state stored here.
 */
using System.Collections.Generic;
using Rendania.Model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class MiddlePannelSingle : MiddlePannel
    {
        public Image Avatar;
        public TextMeshProUGUI Desc;

        PickScreen pickScreen;

        public override void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
        }

        public override void RacePicked(Race race)
        {
            Avatar.sprite = AssetsReferences.GetPowerIconFor(race);
            Desc.text = GetText(GetTextKeyFor(race));
            pickScreen.playButton.RacePicked(race);
        }

        public override List<Race> GetRaces()
        {
            var res = new List<Race>();
            res.Add(pickScreen.racePicker.GetPickedRace());
            return res;
        }

        /// <summary>
        /// Only the four listed races have a description key, and any other value, Race.None
        /// included, throws.
        /// </summary>
        string GetTextKeyFor(Race race) => race switch
        {
            Race.Svarog => "Screens/PickScreen/SvarogDesc",
            Race.Devana => "Screens/PickScreen/DevanaDesc",
            Race.Nyja => "Screens/PickScreen/NyjaDesc",
            Race.Veles => "Screens/PickScreen/VelesDesc",
            _ => throw new System.NotImplementedException($"Can't find text for: {race}")
        };
    }
}
