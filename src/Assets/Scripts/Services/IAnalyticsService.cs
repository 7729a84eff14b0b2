/*
 * Declares analytics hooks for menu, restart, game result, campaign level and tutorial events,
 * with level numbers passed as ints.
 */
namespace Rendania.Services {
  public interface IAnalyticsService : IService {

    void MenuPushed();
    void RestartPushed();
    void AnalyzeGameResult(bool playerWon);
    void CampaignLevelStarted(int level);
    void CampaignLevelFinished(int level);
    void TutorialStarted();
    void TutorialStep(int level);
    void TutorialCompleted();
  }
}
