using System;
using Rendania.Model;
using TMPro;
using UnityEngine.UI;

namespace Rendania.View.Popups.GameResult
{
    // Result of a campaign map: a won map is finished and the chapter's next map is offered; close leads to the menu.
    public class CampaignManager : GameResultManager
    {
        public Button nextMapButton;
        public TextMeshProUGUI nextMapText;

        private Action hide;
        private MapModel nextMap;

        public override void SetUp(bool playerWon, Faction winner, Action hide)
        {
            this.hide = hide;
            nextMap = null;

            if (playerWon)
            {
                CampaignService.CampaignMapFinished(MapService.Model);
                nextMap = CampaignService.GetNextInChapter(MapService.Model);
            }

            nextMapButton.gameObject.SetActive(nextMap != null);
            nextMapText.text = GetText("Screens/HUD/NextMap");
            RefreshButtonListner(nextMapButton, NextMapClicked);
        }

        public override string GetResultText(bool playerWon, Faction winner)
        {
            return playerWon ? GetText("Screens/GameResults/Campaign_PlayerWon")
                : GetText("Screens/GameResults/Campaign_PlayerLost");
        }

        public override void CloseClicked()
        {
            hide();
            Controller.ShowMenu();
        }

        private void NextMapClicked()
        {
            hide();
            MapService.SetMapRequest(nextMap);
            Controller.ShowGame();
        }
    }
}
