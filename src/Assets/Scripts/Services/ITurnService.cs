/*
 * Declares turn state: current faction, turn count, moves left, finishing turns, and unit use,
 * with settable next-turn callbacks. It also extends ILockable.
 */
using System;
using JetBrains.Annotations;

namespace Rendania.Services {
  public interface ITurnService : IService, ILockable {
    Faction Current { get; }

    Action OnNextTurn { get; set; }

    /// <summary>
    /// Carries two factions, while OnNextTurn carries none.
    /// </summary>
    Action<Faction, Faction> FullOnNextTurn { get; set; }

    int TurnCount { get; }

    void FinishTurn();

    bool IsMyTurn(Faction faction);

    void UnitUsed(Faction faction);
    
    int MovesLeft();
  }
}
