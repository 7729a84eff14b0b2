/*
 * Declares morale updates for attacks, wins, town and capital captures, extra grants and enemy
 * reductions, with a settable change callback.
 */
using System;

namespace Rendania.Services {
  public interface IMoraleService : IService {
    Action MoraleChanged { get; set; }

    void UnitAttacked(IUnit unit, Faction attackedFaction);

    void UnitWonAttack(IUnit unit, Faction attackedFaction);

    void TownCaptured(IUnit unit, Faction attackedFaction);

    void CapitalCaptured(IUnit unit, Faction attackedFaction);

    void GrantExtraMorale(Faction faction, int count);

    /// <summary>
    /// The except parameter names the faction left out of the reduction.
    /// </summary>
    void ReduceEnemiesMorale(Faction except, int count);
  }
}
