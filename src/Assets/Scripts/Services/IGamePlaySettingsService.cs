/*
 * Declares match settings: multiplayer flag, race per player index, human player count,
 * difficulty, and reset.
 */
namespace Rendania.Services {
  public interface IGamePlaySettingsService : IService {

    bool MultiPlayer { get; set; }

    Race GetRaceFor(int playerIndex);

    void SetRaceFor(int playerIndex, Race race);

    int HumanPlayers { get; set; }

    Difficulty Difficulty { get; set; }

    void Reset();

  }
}
