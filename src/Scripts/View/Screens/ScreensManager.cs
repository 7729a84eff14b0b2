/*
 * Keeps one menu screen active at a time: Show deactivates every other known screen and then
 * activates the requested one. The pick screen is built from its Resources prefab under this
 * transform the first time it is asked for and is reused after that. Single and hot-seat play
 * share that screen and differ only in the MultiPlayer flag, which is set before it is shown.
 */
using UnityEngine;

namespace Rendania.View
{
    // Shows one screen of the menu scene at a time; the pick screen comes from its prefab the first time it is shown.
    public class ScreensManager : HexMB, IScreensManager
    {
        public MenuScreen menuScreen;
        public RankedScreen rankedScreen;
        public CampaignScreen campaignScreen;

        PickScreen pickScreen;

        void Start() => ShowMenu();

        public void ShowMenu() => Show(menuScreen);

        public void ShowSinglePickScreen()
        {
            GamePlaySettingsService.MultiPlayer = false;
            Show(GetPickScreen());
        }

        public void ShowHotSeatPickScreen()
        {
            GamePlaySettingsService.MultiPlayer = true;
            Show(GetPickScreen());
        }

        public void ShowRankedScreen() => Show(rankedScreen);

        public void ShowCampaignScreen() => Show(campaignScreen);

        void Show(ScreenController screen)
        {
            // pickScreen stays null until it is first requested, so the null check skips it until
            // then.
            foreach (var other in new ScreenController[] { menuScreen, rankedScreen, campaignScreen, pickScreen })
                if (other != null && other != screen) other.SetActive(false);

            screen.SetActive(true);
        }

        PickScreen GetPickScreen()
        {
            // Later calls return the cached instance, so the prefab is instantiated at most once.
            if (pickScreen != null) return pickScreen;

            var prefab = Resources.Load<PickScreen>(PrefabAttribute.PrefabPath<PickScreen>());
            pickScreen = Instantiate(prefab, transform);
            return pickScreen;
        }
    }
}
