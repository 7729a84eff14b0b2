/*
 * Declares carrying out an analysed power use or move for a faction, signalling completion through
 * onComplete.
 */
using System;
using Rendania.AI.Actions;
using Rendania.Services.AI;

namespace Rendania.Services.AI {
  public interface IAIActionExecutor {
    void ExecutePower(Faction faction, AIPowerAnalysis powerOpportunity, Action onComplete);

    void ExecuteMove(Faction faction, AIMoveAnalysis moveAnalysis, Action onComplete);
  }
}
