/*
 * Declares game time, player faction, a settable power usage count, and a finish call.
 */
namespace Rendania.Services {
  public interface IGameStatsService : IService {

    float GameTime { get; }

    Faction PlayerFaction { get; }
    
    int PowerUsage { get; set; }

    void GameFinished(bool playerWon);
  }
}
