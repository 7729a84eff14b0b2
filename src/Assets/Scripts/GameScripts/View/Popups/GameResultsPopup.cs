using Rendania.View.Popups.GameResult;
using TMPro;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // The end of a game: the manager of the game's kind (campaign, ranked, hot seat or a quick game)
    // tells the result and decides where the close button leads.
    [Prefab("Prefabs/Popups/GameResultsPopup")]
    public class GameResultsPopup : Popup
    {
        public TextMeshProUGUI resultText;
        public Button closeButton;

        public RandomManager randomManager;
        public HotSeatManager hotSeatManager;
        public RankedManager rankedManager;
        public CampaignManager campaignManager;

        public void Setup(bool playerWon, Faction winner)
        {
            var manager = PickManager();
            foreach (var each in new GameResultManager[] { randomManager, hotSeatManager, rankedManager, campaignManager })
            {
                each.SetActive(each == manager);
            }

            manager.SetUp(playerWon, winner, Close);
            resultText.text = manager.GetResultText(playerWon, winner);
            RefreshButtonListner(closeButton, manager.CloseClicked);
            SoundsManager.PlaySoundEffect(playerWon ? SoundReferences.GameWon : SoundReferences.GameLost);
        }

        GameResultManager PickManager()
        {
            if (MapService.IsCampaignMap) return campaignManager;
            if (MapService.IsRankedMap) return rankedManager;
            if (GamePlaySettingsService.MultiPlayer) return hotSeatManager;
            return randomManager;
        }
    }
}
