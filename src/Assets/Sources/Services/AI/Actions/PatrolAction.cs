using System.Collections.Generic;
using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // A unit with a patrol path walks it: from a point of the path on to the next (round and round),
  // on the way still to that point, from elsewhere back to the nearest point.
  [CreateAssetMenu(menuName = "Hex/AI/Actions/Patrol")]
  public class PatrolAction : AIAction {
    private readonly Dictionary<IUnit, Vector2Int> heading = new Dictionary<IUnit, Vector2Int>();

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      Vector2Int[] path = unit.PatrolPath;
      if (path == null || path.Length == 0) {
        return NotPossible(unit);
      }

      int here = System.Array.IndexOf(path, unit.Field.ToVector());
      if (here >= 0) {
        heading[unit] = path[(here + 1) % path.Length];
      } else if (!heading.ContainsKey(unit) || System.Array.IndexOf(path, heading[unit]) < 0) {
        heading[unit] = path.OrderBy(p => services.PathFindingService.Distance(unit.Field, services.MapService.GetField(p))).First();
      }

      IField next = services.MapService.GetField(heading[unit]);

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
