/*
 * Declares posting and fetching RankedScore entries with success and failure callbacks, plus a
 * finished-map report.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services {
  public interface IRankingService : IService {
    void PostScore(RankedScore score, Action onSuccess, Action<Exception> onFailure);

    void RankedMapFinished(RankedScore score);

    void GetScores(string id, Action<List<RankedScore>> onSuccess, Action<Exception> onFailure);
  }
}
