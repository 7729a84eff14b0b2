/*
 * Holds the race list of the pick screen and keeps one RaceButton selected. Setup wires every
 * button to OnClick and selects a default: the map's required race on restricted maps, or
 * otherwise the index saved in prefs from the last pick. Each new pick unpicks the old one,
 * notifies PickScreen, plays the race's sound and saves its index.
 */
using System.Collections.Generic;
using Rendania.Controller;
using Rendania.Model;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class RacePicker : HexMB
    {
        public List<RaceButton> RaceButtons;
        public ScrollRect scrollRect;

        PickScreen pickScreen;
        RaceButton picked;

        public Race GetPickedRace()
        {
            // Falls back to the first button's race while nothing is picked.
            return picked != null ? picked.race : RaceButtons[0].race;
        }

        public void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
            picked = null;
            foreach (var rb in RaceButtons)
            {
                rb.SetUp(OnClick);
            }

            Pick(RaceButtons[GetDefaultRace()]);
        }

        public void OnClick(RaceButton button)
        {
            Pick(button);
        }

        void UnPick()
        {
            if (picked != null)
                picked.UnPick();

            picked = null;
        }

        void Pick(RaceButton button)
        {
            // Clicking the current race is ignored, so the sound, the notification and the save
            // are not repeated.
            if (button == picked) return;

            UnPick();
            picked = button;

            picked.Pick();
            pickScreen.RacePicked(button.race);
            SoundsManager.PlaySoundEffect(SoundReferences.GetPickSoundFor(button.race));

            // The list index is saved, not the race, so GetLastPickedRace depends on the button
            // order staying the same.
            SaveLastPicked(RaceButtons.IndexOf(button));
        }

        void SaveLastPicked(int index)
        {
            PrefsService.SetInt(Prefs.LastRace, index);
        }

        int GetDefaultRace()
        {
            return MapModelService.RacesRestricted ? GetIndexOf(MapModelService.PlayersRace) : GetLastPickedRace();
        }

        int GetIndexOf(Race race) => RaceButtons.FindIndex(rb => rb.race == race);

        int GetLastPickedRace()
        {
            var res = PrefsService.GetInt(Prefs.LastRace, 0);
            // A saved index past the end of the list, for example 5 with four buttons, falls back
            // to 0.
            return res < RaceButtons.Count ? res : 0;
        }
    }
}
