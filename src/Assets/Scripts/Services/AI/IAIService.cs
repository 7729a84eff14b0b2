/*
 * Declares AI turn execution that can be stopped and resumed, plus a per-unit action lookup.
 */
using UnityEngine;

namespace Rendania.Services.AI {
  public interface IAIService : IService {
    void ExecuteTurn(Faction faction);

    void StopExecution();

    void ResumeExecution();

    AIMoveAnalysis GetMostValuableAction(IUnit unit);
  }
}
