/*
 * Offers an attack on any enemy unit this unit would beat, and scores each target field by the
 * size of the unit standing on it.
 */
using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // Attacks an enemy unit that this one beats (UnitsService.WillWin); bigger kills are worth more.
  [CreateAssetMenu(menuName = "Hex/AI/Actions/Attack")]
  public class AttackAction : AIAction {
    public float valuePerKilledUnit = 0.5f;

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      var beatable = services.UnitsService.GetAllEnemyUnitsFor(FactionOf(unit))
        .Where(enemy => services.UnitsService.WillWin(unit, enemy.Field))
        .Select(enemy => enemy.Field);

      // With valuePerKilledUnit 0.5, a defender of 6 units scores 3.
      return ChooseTarget(unit, services, beatable,
        f => services.UnitsService.GetUnitAt(f).Count * valuePerKilledUnit);
    }
  }
}
