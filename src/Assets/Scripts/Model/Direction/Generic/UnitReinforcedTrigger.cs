/*
 * Fires when the last reinforcement came from the configured faction and, unless unitId is -1,
 * from that unit. UnitReinforce records the unit, faction and field of one reinforcement.
 */
using UnityEngine;

namespace Rendania.Model.Direction
{
    public class UnitReinforcedTrigger : MapTriggerModel
    {
        [Header("-1 dla jakiejkolwiek jednostki")]
        public int unitId = -1;
        public Faction faction;

        protected override bool ShouldTrigger()
        {
            if(!base.ShouldTrigger()) return false;
            UnitReinforce lastReinfroce = Services.UnitsService.LastReinforced;
            if (lastReinfroce == null) return false;
            return FactionMatch(lastReinfroce) && IdMatch(lastReinfroce);
        }

        private bool FactionMatch(UnitReinforce reinforce)
        {
            return reinforce.faction == faction;
        }

        private bool IdMatch(UnitReinforce reinforce)
        {
            // -1 acts as a wildcard, so the default matches any unit of the faction.
            return unitId == -1 || reinforce.unitId == unitId;
        }
    }

    public class UnitReinforce
    {
        public int unitId;
        public Faction faction;
        /// <summary>
        /// The field is stored but is not compared by this trigger.
        /// </summary>
        public Vector2Int field;

        public UnitReinforce(int unitId, Faction faction, Vector2Int field)
        {
            this.unitId = unitId;
            this.faction = faction;
            this.field = field;
        }
    }
}
