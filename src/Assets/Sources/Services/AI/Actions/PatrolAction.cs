using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // A unit with a patrol path walks it: from a point of the path on to the next (round and round),
  // from elsewhere back to the nearest point.
  [CreateAssetMenu(menuName = "Hex/AI/Actions/Patrol")]
  public class PatrolAction : AIAction {

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      Vector2Int[] path = unit.PatrolPath;
      if (path == null || path.Length == 0) {
        return NotPossible(unit);
      }

      int here = System.Array.IndexOf(path, unit.Field.ToVector());
      IField next = here >= 0
        ? services.MapService.GetField(path[(here + 1) % path.Length])
        : path.Select(p => services.MapService.GetField(p))
              .OrderBy(f => services.PathFindingService.Distance(unit.Field, f))
              .First();

      if (next == unit.Field || Blocked(unit, next, services)) {
        return NotPossible(unit);
      }

      return ChooseTarget(unit, services, new[] { next }, f => 0);
    }

    // A full friendly field, or an enemy this unit does not beat.
    private static bool Blocked(IUnit unit, IField field, IServices services) {
      IUnit standing = services.UnitsService.GetUnitAt(field);
      if (standing == null) {
        return false;
      }

      return standing.FactionMember.Faction == FactionOf(unit)
        ? services.UnitsService.FieldIsFull(field)
        : !services.UnitsService.WillWin(unit, field);
    }
  }
}
