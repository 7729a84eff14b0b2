using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // Goes for a town or capital of another faction that is free or held by a unit this one beats.
  [CreateAssetMenu(menuName = "Hex/AI/Actions/TakeCity")]
  public class TakeCityAction : AIAction {
    public float capitalBonus = 20;

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      Faction faction = FactionOf(unit);

      var cities = services.CitiesService.Cities
        .Where(c => c.Faction != faction && CanTake(unit, c.Field, services))
        .Select(c => c.Field);

      return ChooseTarget(unit, services, cities, f => f.IsCapital() ? capitalBonus : 0);
    }

    private static bool CanTake(IUnit unit, IField city, IServices services) {
      IUnit defender = services.UnitsService.GetUnitAt(city);
      if (defender == null) {
        return true;
      }

      return defender.FactionMember.Faction != FactionOf(unit) && services.UnitsService.WillWin(unit, city);
    }
  }
}
