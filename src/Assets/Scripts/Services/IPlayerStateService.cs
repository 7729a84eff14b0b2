/*
 * Declares player progress: owned races, nickname, finished map hashes, ranked personal bests,
 * game results and per-race progress text.
 */
using Rendania.Model;
using System.Collections.Generic;

namespace Rendania.Services {
  public interface IPlayerStateService : IService {

    List<Race> GetOwnedRaces();

    bool RaceOwned(Race race);

    bool HasNick();

    string GetNick();

    void SetNewNick(string newNick);

    List<string> GetFinishedMaps();

    void MapFinished(string finishedHash);

    RankedScoreState GetPersonalBestFor(string mapHash);

    /// <summary>
    /// Receives both the new and the old score, so the caller passes the entry being replaced
    /// explicitly.
    /// </summary>
    void ReplaceRankedScore(RankedScoreState newScore, RankedScoreState oldScore);

    void GameFinished(bool playerWon, int powersUsed);

    string GetProgressDescriptionFor(Race race);
  }
}
