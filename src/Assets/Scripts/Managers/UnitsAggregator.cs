/*
 * Answers faction-filtered queries over the field-to-unit dictionary and unit list it is given,
 * and enables or disables all of a faction's units at once. The two collections belong to the
 * owner and are read live, so every call reflects their current contents. The counting methods
 * walk the list, while the other queries read the dictionary's values. Each query returns a new
 * list, so callers can change the result without touching the shared collections.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Services;

namespace UnitsServices
{
    public class UnitsAggregator
    {
        private readonly Dictionary<IField, IUnit> units;
        private readonly List<IUnit> unitsList;
        private readonly IPathFindingService pathFindingService;

        public UnitsAggregator(Dictionary<IField, IUnit> units, List<IUnit> unitsList,
            IPathFindingService pathFindingService)
        {
            this.units = units;
            this.unitsList = unitsList;
            this.pathFindingService = pathFindingService;
        }

        public void EnableUnits(Faction faction)
        {
            UnitsInFaction(faction).ForEach(u => u.Enable());
        }

        public void DisableUnits(Faction faction)
        {
            // Disabling also clears each unit's highlight so no stale selection marks remain on
            // the faction's units.
            UnitsInFaction(faction).ForEach(u =>
            {
                u.Disable();
                u.Clickable.UnHighlight();
            });
        }

        public int CountUnits(Faction faction)
        {
            var count = 0;

            for (var i = 0; i < unitsList.Count; i++)
            {
                if (unitsList[i].FactionMember.Faction == faction) count++;
            }

            return count;
        }

        /// <summary>
        /// Counts units of the faction whose Used flag is still false; the turn logic reads this to
        /// end a turn early once nothing is left to move.
        /// </summary>
        public int UnusedUnits(Faction faction)
        {
            var count = 0;
            for (var i = 0; i < unitsList.Count; i++)
            {
                if (unitsList[i].FactionMember.Faction == faction && !unitsList[i].Used) count++;
            }

            return count;
        }

        private List<IUnit> UnitsInFaction(Faction faction)
        {
            return units.Values.Where(f => f.FactionMember.Faction == faction).ToList();
        }

        public void RemoveAllUnits(Faction faction)
        {
            // Matches are copied into a separate list first, so the dictionary itself is not being
            // enumerated while each unit's Remove runs.
            var current = new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction == faction));

            foreach (var unit in current)
            {
                if (unit.FactionMember.Faction == faction)
                {
                    unit.Remove();
                }
            }
        }

        public List<IUnit> GetAllUnits()
        {
            return new List<IUnit>(units.Values);
        }

        public List<IUnit> GetAllUnits(Faction faction)
        {
            return new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction == faction));
        }

        public List<IUnit> GetAllUnusedUnits(Faction faction)
        {
            return new List<IUnit>(UnitsInFaction(faction).Where(u => !u.Used));
        }

        /// <summary>
        /// Takes every unit whose faction differs from the given one, so neutral units count as
        /// enemies too.
        /// </summary>
        public List<IUnit> GetAllEnemyUnitsFor(Faction faction)
        {
            return new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction != faction));
        }

        /// <summary>
        /// Keeps only units of the given faction whose path-finding distance from the field is at
        /// most the limit, inclusive: with distance 2, a unit exactly two steps away is included.
        /// </summary>
        public List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance)
        {
            return new List<IUnit>(UnitsInFaction(faction)
                .Where(u => pathFindingService.Distance(field, u.Field) <= distance));
        }

        /// <summary>
        /// Clears and refills the caller's list instead of allocating a new one.
        /// </summary>
        public void GetAllUnits(Faction faction, List<IUnit> toFill)
        {
            toFill.Clear();

            foreach (var u in units.Values)
            {
                if (u.FactionMember.Faction == faction)
                {
                    toFill.Add(u);
                }
            }
        }
    }
}
