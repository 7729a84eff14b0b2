using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // The menu over a game: back to the menu, the same map again, or back to the game.
    [Prefab("Prefabs/Popups/GameMenuPopup")]
    public class GameMenuPopup : Popup
    {
        public Button menuButton;
        public Button restartButton;
        public Button closeButton;

        void Awake()
        {
            AddButtonEvent(menuButton, BackToMenu);
            AddButtonEvent(restartButton, Restart);
            AddButtonEvent(closeButton, Close);
        }

        void BackToMenu()
        {
            Services.AnalyticsService.MenuPushed();
            Close();
            Controller.ShowMenu();
        }

        void Restart()
        {
            Services.AnalyticsService.RestartPushed();
            Close();
            Controller.StopGame();
            Controller.ShowGame();
        }
    }
}
