/*
 * Main menu screen that wires its buttons to screen transitions and resets the gameplay settings
 * each time it becomes active. The random-map and hot-seat buttons both request a random map with
 * a fresh seed before opening their own pick screen.
 */
using Rendania.Model;
using Rendania.View;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class MenuScreen : ScreenController
    {
        public Button RandomButton;
        public Button HotSeatButton;
        public Button RankedButton;
        public Button CampaignButton;
        public Button SettingsButton;

        void Start() => InitButtons();

        /// <summary>
        /// Runs on every activation, so settings chosen for an earlier game are cleared before a
        /// new pick.
        /// </summary>
        void OnEnable() => GamePlaySettingsService.Reset();

        void InitButtons()
        {
            // Listeners are added in Start, which runs once, so re-enabling the menu does not
            // stack duplicate handlers.
            RandomButton.onClick.AddListener(RandomMap);
            HotSeatButton.onClick.AddListener(HotSeat);
            CampaignButton.onClick.AddListener(screensManger.ShowCampaignScreen);
            RankedButton.onClick.AddListener(screensManger.ShowRankedScreen);
            SettingsButton.onClick.AddListener(PopupsService.ShowMenuSettins);
        }

        private void RandomMap()
        {
            // The seed ranges over 0 to int.MaxValue - 1, because the int overload of Random.Range
            // excludes its maximum.
            MapService.SetRandomMapRequest(Random.Range(0, int.MaxValue));
            screensManger.ShowSinglePickScreen();
        }

        void HotSeat()
        {
            MapService.SetRandomMapRequest(Random.Range(0, int.MaxValue));
            screensManger.ShowHotSeatPickScreen();
        }
    }
}
