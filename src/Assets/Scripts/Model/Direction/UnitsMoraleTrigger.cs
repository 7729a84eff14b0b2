/*
 * Fires when a faction's units meet any enabled morale rule: one unit at or above minSoloMorale,
 * at least minGroupUnits units at or above minGroupMorale, or an integer mean morale at or above
 * minAverageMorale. The rules run in that order and the first to pass wins; with none enabled it
 * never fires.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model.Direction
{
    [CreateAssetMenu(menuName = "Hex/Direction/Units Morale Trigger")]
    public class UnitsMoraleTrigger : MapTriggerModel
    {
        public Faction faction;
        [Header("Solo - at least X morale in any unit")]
        public bool isSoloTrigger = false;
        public int minSoloMorale;
        [Header("Group - at least X morale in Y units")]
        public bool isGroupTrigger = false;
        public int minGroupUnits;
        public int minGroupMorale;
        [Header("Average - at least X average morale in all units")]
        public bool isAverageTrigger = false;
        public int minAverageMorale;


        /// <summary>
        /// Cached list passed to the units service on every check and then read by each rule.
        /// </summary>
        private List<IUnit> units = new List<IUnit>();

        protected override bool ShouldTrigger()
        {
            if (!base.ShouldTrigger()) return false;
            Services.UnitsService.GetAllUnits(faction, this.units);

            if(SoloConditions()) return true;
            if(GroupConditions()) return true;
            if (AverageConditions()) return true;

            return false;
        }

        private bool SoloConditions()
        {
            if (!isSoloTrigger) return false;
            foreach (IUnit unit in units)
            {
                if (unit.Morale >= minSoloMorale)
                    return true;
            }

            return false;
        }
        private bool GroupConditions()
        {
            if (!isGroupTrigger) return false;
            int count = 0;

            foreach (IUnit unit in units)
            {
                if (unit.Morale >= minGroupMorale)
                    count++;
            }

            return count >= minGroupUnits;
        }
        private bool AverageConditions()
        {
            if (!isAverageTrigger) return false;
            // Prevents the division by zero below when the faction has no units.
            if (units.Count == 0) return false;
            int totalMorale = 0;

            foreach (IUnit unit in units)
                totalMorale += unit.Morale;

            // The mean is truncated: morale 40, 41 and 43 total 124, 124/3 is 41, so a minimum of
            // 42 fails.
            return (totalMorale/units.Count) >= minAverageMorale;
        }
    }
}
