/*
 * Declares running one faction's turn, plus a call that locks execution.
 */
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services.AI {
  public interface IAIExecutor {
    
    void ExecuteTurn(Faction faction);

    void LockExecution();
  }
}
