/*
 * Declares switching to the menu, the single or hot-seat pick screens, and the ranked and campaign
 * screens.
 */
using Rendania.Model;

namespace Rendania.View {
  public interface IScreensManager {
    void ShowMenu();

    void ShowSinglePickScreen();

    void ShowHotSeatPickScreen();

    void ShowRankedScreen();

    void ShowCampaignScreen();
  }
}
