using System;
using Rendania.Model;
using TMPro;
using UnityEngine.UI;

namespace Rendania.View.Screens
{
    // A ranked season on the ranked screen; the picked one is not interactable until another is picked.
    public class SeasonButton : HexMB
    {
        public Button button;
        public TextMeshProUGUI text;

        MapsCollection season;
        Action<MapsCollection> onPick;

        public void SetUp(MapsCollection season, Action<MapsCollection> onPick)
        {
            this.season = season;
            this.onPick = onPick;
            text.text = GetText(season.displayName);
            AddButtonEvent(button, Pick);
        }

        public void Pick()
        {
            button.interactable = false;
            onPick(season);
        }

        public void Unpick()
        {
            button.interactable = true;
        }
    }
}
