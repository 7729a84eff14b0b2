using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // A unit smaller than maxCount joins up with a friendly unit whose field has room (UnitsService.Reinforce).
  [CreateAssetMenu(menuName = "Hex/AI/Actions/Join")]
  public class JoinAction : AIAction {
    public int maxCount = 10;

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      if (unit.Count >= maxCount) {
        return NotPossible(unit);
      }

      var friends = services.UnitsService.GetAllUnits(FactionOf(unit))
        .Where(friend => friend != unit && services.UnitsService.FieldCapacityLeft(friend.Field) > 0)
        .Select(friend => friend.Field);

      return ChooseTarget(unit, services, friends, f => 0);
    }
  }
}
