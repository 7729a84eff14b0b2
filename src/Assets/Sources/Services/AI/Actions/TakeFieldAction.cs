using System.Linq;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // Moves to a free field of another faction; worth more for each field it gains
  // (the field and the free fields around it, as MapService.TakeoverField takes them).
  [CreateAssetMenu(menuName = "Hex/AI/Actions/TakeField")]
  public class TakeFieldAction : AIAction {
    public float valuePerGainedField = 5;

    public override AIMoveAnalysis IsPossible(IUnit unit, IServices services) {
      Faction faction = FactionOf(unit);

      var fields = services.MapService.Map.fields
        .Where(f => f.Accessible && f.FactionMember.Faction != faction && services.UnitsService.FieldIsEmpty(f));

      return ChooseTarget(unit, services, fields, f => GainedFields(f, faction, services) * valuePerGainedField);
    }

    private static int GainedFields(IField field, Faction faction, IServices services) {
      return 1 + field.nearbyFields.Count(f => !f.IsCity()
                                            && f.FactionMember.Faction != faction
                                            && services.UnitsService.FieldIsEmpty(f));
    }
  }
}
