namespace Rendania.Controller {
  public interface IGameManager {
    void OnMapReady();
    void OnGameStart();
    void OnGameEnd();
  }
}
