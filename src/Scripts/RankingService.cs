/*
 * Reads and writes ranked scores through the database service, storing each score with a
 * per-difficulty offset added and removing it again after a query. A fetched list is sorted first
 * and the offset is subtracted afterwards, so the ordering uses the stored values.
 * RankedMapFinished separately keeps the player's local best per map in the player state service.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services {
  public class RankingService : Service, IRankingService {

    private int rankingLimit;
    /// <summary>
    /// Offset per difficulty; a difficulty with no entry here makes the indexer in
    /// GetScoreForDifficulty throw KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<Difficulty, int> DifficultiesMatrix;

    public RankingService() {
      rankingLimit = 20;

      DifficultiesMatrix = new Dictionary<Difficulty, int> {
        { Difficulty.Easy, 700000 },
        {Difficulty.Medium , 600000 },
        {Difficulty.Hard , 500000 }
      };
    }

    public void GetScores(String id, Action<List<RankedScore>> onSuccess, System.Action<Exception> onFailure) {
      Services.DatabaseService.Query<RankedScore>(id, rankingLimit, (List<RankedScore> result) => { OnSuccess(result, onSuccess); }, onFailure);
    }

    private void OnSuccess(List<RankedScore> result, Action<List<RankedScore>> onSuccess) {
      onSuccess?.Invoke(ParseScores(SortScores(result)));
    }

    /// <summary>
    /// Changes the fetched objects in place; for example, an Easy entry stored as 701200 comes back
    /// as 1200.
    /// </summary>
    private List<RankedScore> ParseScores(List<RankedScore> results) {
      foreach (RankedScore score in results) {
        score.Score -= GetScoreForDifficulty(score);
      }
      return results;
    }

    private List<RankedScore> SortScores(List<RankedScore> results) {
      results.Sort();
      return results;
    }

    private int GetScoreForDifficulty(RankedScore score) {
      return DifficultiesMatrix[(Difficulty)score.Difficulty];
    }

    public void GetRankedScore(String id, Action<RankedScore> onSuccess, Action<Exception> onFailure) {
      Services.DatabaseService.Get<RankedScore>(id, onSuccess, onFailure);
    }

    public void PostScore(RankedScore score, Action onSuccess, Action<Exception> onFailure) {
      // Mutates the caller's object, so its Score already includes the offset after this call.
      score.Score += GetScoreForDifficulty(score);
      Services.DatabaseService.Post<RankedScore>(score, onSuccess, onFailure);
    }

    public void RankedMapFinished(RankedScore score) {
      var oldScore = Services.PlayerStateService.GetPersonalBestFor(score.Id);
      var newScore = CreateScoreState(score);

      if (newScore.BeterThen(oldScore)) {
        Services.PlayerStateService.ReplaceRankedScore(newScore, oldScore);
      }
    }

    private RankedScoreState CreateScoreState(RankedScore rankedScore) {
      return new RankedScoreState() {
        mapHash = rankedScore.Id,
        score = rankedScore.Score,
        difficulty = (Difficulty)rankedScore.Difficulty
      };
    }
  }
}
