/*
 * Supplies unit instances per race, reusing units from a per-race pool before loading new ones,
 * and handles units from custom prefabs separately. Units are handed out through LoadUnit, which
 * sets them up from a command, and taken back through UnloadUnit, which pools standard units and
 * destroys custom ones. All units share one parent transform, so OnGameEnd destroys its children
 * and empties both collections.
 */
using System.Collections.Generic;
using Rendania.AI.Actions;
using UnityEngine;

namespace Rendania.Services
{
    public class UnitsPoolService : Service, IUnitsPoolService
    {
        public Dictionary<Race, List<IUnit>> pool = new Dictionary<Race, List<IUnit>>(new RaceComparer());

        private readonly Transform unitsParent;
        private List<IUnit> customUnits = new List<IUnit>();

        public UnitsPoolService(Transform unitsParent)
        {
            this.unitsParent = unitsParent;
        }

        public override void OnGameEnd()
        {
            // Walks the children from last to first while destroying them.
            for (var i = unitsParent.childCount - 1; i >= 0; i--)
            {
                Destroyer.Destroy(unitsParent.GetChild(i).gameObject);
            }

            pool.Clear();
            customUnits.Clear();
        }

        public void LoadUnit(UnitSetupCommand command, Race race, Unit customPrefab = null)
        {
            // Fills in the default AI behaviour when the command has none: the neutral default for
            // the Neutral faction, the player default for any other.
            if (command.aiBehaviour == null)
            {
                command.aiBehaviour = GetUnitBehaviour(command.faction);
            }

            GetUnit(race, customPrefab).Setup(command);
        }

        private IUnit GetUnit(Race race, Unit customPrefab)
        {
            // A custom prefab always yields a fresh instance and never draws from the pool.
            if (customPrefab != null) return CreateCustom(customPrefab);

            // Takes the first pooled unit of the race; an empty or missing pool falls through to
            // loading a new one.
            if (pool.ContainsKey(race) && pool[race].Count > 0)
            {
                var unit = pool[race][0];
                pool[race].Remove(unit);

                return unit;
            }

            return CreateNewUnit(race);
        }

        private IUnit CreateCustom(Unit customPrefab)
        {
            var unit = Object.Instantiate(customPrefab, unitsParent);
            customUnits.Add(unit);
            return unit;
        }

        public IUnit CreateNewUnit(Race race)
        {
            return Services.PrefabsService.LoadUnit(unitsParent, race);
        }

        public void UnloadUnit(IUnit unit)
        {
            // The pool is chosen by the race of the unit's current faction.
            var race = Services.RacesService.GetRace(unit.FactionMember.Faction);

            // Custom units are tracked separately and destroyed rather than pooled.
            if (customUnits.Contains(unit))
            {
                customUnits.Remove(unit);
                Destroyer.Destroy(unit.gameObject);
                return;
            }

            if (!pool.ContainsKey(race))
            {
                pool[race] = new List<IUnit>();
            }

            pool[race].Add(unit);
        }

        private AIBehaviour GetUnitBehaviour(Faction faction)
        {
            return faction == Faction.Neutral ? Settings.AIDefaultNeutral : Settings.AIDefaultPlayer;
        }
    }
}
