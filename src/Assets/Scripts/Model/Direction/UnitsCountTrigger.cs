/*
 * Fires when a faction's units meet any enabled size rule: one unit of at least minSoloCount, at
 * least minGroupUnits units each of at least minGroupCount, or an integer average of at least
 * minAverageCount. The rules are tried in that order and the first to pass wins; with none enabled
 * it never fires.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model.Direction
{
    [CreateAssetMenu(menuName = "Hex/Direction/Units Count Trigger")]
    public class UnitsCountTrigger : MapTriggerModel
    {
        public Faction faction;
        [Header("Solo - at least X count in any unit")]
        public bool isSoloTrigger = false;
        public int minSoloCount;
        [Header("Group - at least X count in Y units")]
        public bool isGroupTrigger = false;
        public int minGroupUnits;
        public int minGroupCount;
        [Header("Average - at least X average count in all units")]
        public bool isAverageTrigger = false;
        public int minAverageCount;


        /// <summary>
        /// Cached list handed to the units service on each check, so it holds the units that all
        /// three rules read.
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
                if (unit.Count >= minSoloCount)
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
                if (unit.Count >= minGroupCount)
                    count++;
            }

            // With minGroupUnits at 0 this passes even when the faction has no units.
            return count >= minGroupUnits;
        }
        private bool AverageConditions()
        {
            if (!isAverageTrigger) return false;
            if (units.Count == 0) return false;
            int count = 0;

            foreach (IUnit unit in units)
                count += unit.Count;

            // Integer division truncates: counts 5 and 6 total 11, 11/2 is 5, so a minimum of 6
            // fails.
            return (count/units.Count) >= minAverageCount;
        }
    }
}
