/*
 * Declares a tutorial-finished check and a getter returning an Action for scene loading.
 */
namespace Rendania.Services {
  public interface ITutorialsService : IService {

    bool IsTutorialFinished();

    System.Action GetSceneToLoad();
  }
}
