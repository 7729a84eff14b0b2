/*
 * Fires a map trigger when the most recent power-up consumption happened on the configured field
 * and its faction passes the faction rule. The base check must pass first, and if no consumption
 * has been recorded the trigger does not fire.
 */
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Rendania.Model.Direction
{
    public class PowerUpConsumedTrigger : MapTriggerModel
    {
        public Vector2Int field;
        public Faction faction;
        public bool anyFaction;
        public bool exceptFaction;

        protected override bool ShouldTrigger()
        {
            if(!base.ShouldTrigger()) return false;

            PowerUpUsage usage = Services.PowerUpsService.LastConsumption;
            if (usage == null)
                return false;

            if (!FieldMatch(usage.field)) return false;
            return FactionMatch(usage.faction);
        }

        private bool FactionMatch(Faction faction)
        {
            // anyFaction takes priority over exceptFaction; with exceptFaction alone, every
            // faction except faction matches.
            if (anyFaction)
                return true;
            if (exceptFaction)
                return this.faction != faction;
            return this.faction == faction;
        }

        private bool FieldMatch(Vector2Int field) => this.field == field;
    }
}
