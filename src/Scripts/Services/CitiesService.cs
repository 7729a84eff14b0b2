/*
 * Tracks the map's capital and town fields and their city components, and decides how many units
 * each city spawns per turn. OnMapReady fills the city lists and a per-position table of spawn
 * overrides from the map model, and OnGameEnd empties the lists for the next map. Spawn amounts
 * combine a random base, an AI difficulty multiplier and any override for that position. CityTaken
 * raises OnCityTaken and, when a faction's last capital falls, removes that faction's units,
 * reports the loss and hands its fields to the attacker. Town and capital names are drawn so that
 * no name repeats within one game.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public class CitiesService : Service, ICitiesService
    {
        /// <summary>
        /// Names already given out this game; GetUniqueName checks it and OnGameEnd clears it.
        /// </summary>
        private List<string> usedNames;
        /// <summary>
        /// Spawn overrides keyed by field position; created again on each OnMapReady, so it is not
        /// cleared in OnGameEnd.
        /// </summary>
        private Dictionary<Vector2Int, CitySpawnChange> citySpawns;


        public CitiesService() : base()
        {
            Capitals = new List<IField>();
            Towns = new List<IField>();
            Cities = new List<ICity>();
            usedNames = new List<string>();
        }


        public Action<IField, Faction, bool> OnCityTaken { get; set; }
        public List<IField> Capitals { get; private set; }
        public List<IField> Towns { get; private set; }
        public List<ICity> Cities { get; private set; }


        public override void OnMapReady()
        {
            SetUpCities();
            SetUpSpawnChanges();
        }

        private void SetUpCities()
        {
            // The two checks are separate, so a field that tests as both capital and town is added
            // to both lists and its city components are both added to Cities.
            foreach (var field in Services.MapService.Map.fields)
            {
                if (field.IsCapital())
                {
                    Capitals.Add(field);
                    Cities.Add(field.GameObject.GetComponent<Capital>());
                }

                if (field.IsTown())
                {
                    Towns.Add(field);
                    Cities.Add(field.GameObject.GetComponent<Town>());
                }
            }
        }

        private void SetUpSpawnChanges()
        {
            // Dictionary.Add throws ArgumentException if two settings share a field position.
            citySpawns = new Dictionary<Vector2Int, CitySpawnChange>();

            foreach (var change in Services.MapService.Model.CitiesSettings)
            {
                citySpawns.Add(change.field, change);
            }
        }


        public override void OnGameStart()
        {
            foreach (var faction in Services.FactionService.ActiveFactions)
            {
                // Neutral cities are not spawned at game start; they spawn only through
                // SpawnUnitsFor(Faction.Neutral).
                if (faction != Faction.Neutral)
                {
                    SpawnUnitsFor(faction);
                }
            }
        }

        public override void OnGameEnd()
        {
            Capitals.Clear();
            Towns.Clear();
            Cities.Clear();
            usedNames.Clear();
            OnCityTaken = null;
        }


        public void SpawnUnitsFor(Faction currentFaction)
        {
            if (currentFaction == Faction.Neutral)
            {
                SpawnUnitsForNeutralFaction();
                return;
            }

            foreach (var city in Cities)
            {
                if (currentFaction == city.Faction)
                {
                    city.Spawn();
                }
            }
        }

        private void SpawnUnitsForNeutralFaction()
        {
            foreach (var city in Cities)
            {
                if (city.Faction == Faction.Neutral)
                {
                    var isOccupied = Services.UnitsService.GetUnitAt(city.Field) != null;
                    if (isOccupied) city.Spawn();
                }
            }

            Services.NeutralFactionService.SpawnUnits();
        }

        public void CityTaken(IField field, Faction attackerFaction, Faction loosingFaction, bool captured)
        {
            // Listeners hear about every taking, captured or not; the faction-loss steps below run
            // only for a captured capital.
            OnCityTaken?.Invoke(field, attackerFaction, captured);
            if (!captured) return;

            if (field.IsCapital()) CapitalTaken(field, attackerFaction, loosingFaction);
        }

        public void CapitalTaken(IField field, Faction attackerFaction, Faction loosingFaction)
        {
            // A neutral capital falling never ends a faction.
            if (loosingFaction == Faction.Neutral) return;
            if (!IsLastCapital(field, loosingFaction)) return;

            // Units are removed and the loss reported before the fields change hands, so the
            // loser's units are gone when TransferAllFields runs.
            Services.UnitsService.RemoveAllUnits(loosingFaction);
            Services.FactionService.FactionLost(loosingFaction);
            Services.MapService.TransferAllFields(loosingFaction, attackerFaction);
        }

        private bool IsLastCapital(IField field, Faction loosingFaction)
        {
            foreach (var capital in Capitals)
            {
                // The field being taken is skipped, so the answer does not depend on whether its
                // owner was already changed; any other capital still held by the loser means the
                // faction survives.
                if (capital != field && capital.FactionMember.Faction == loosingFaction)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetSpawnAmount(ICity city)
        {
            // Stays 1 for human-controlled cities, so their amount is the plain random roll.
            float aIchange = 1;
            if (Services.FactionService.AIControlled(city.Faction))
            {
                aIchange = GetAISpawnRateByDifficulty();
            }

            // The cast truncates: a roll of 4 with an AI rate of 1.3 gives 5.2, stored as 5.
            int baseAmount = (int)(UnityEngine.Random.Range(city.MinIncrease, city.MaxIncrease) * aIchange);

            return CalclateCitySpawnFor(city, baseAmount);
        }

        private int CalclateCitySpawnFor(ICity city, int baseAmount)
        {
            var fieldPosition = new Vector2Int(city.Field.X, city.Field.Y);
            // Cities with no override for their position keep the base amount.
            if (!citySpawns.ContainsKey(fieldPosition))
            {
                return baseAmount;
            }

            var change = citySpawns[fieldPosition];
            if (!change.spawn)
            {
                return 0;
            }

            // With a base of 5 and spawnwChange 3, a forced override gives 3 and an additive one
            // gives 8; spawn false gives 0 whatever the base.
            if (change.forceSpawnAsChange)
            {
                return change.spawnwChange;
            }
            else
            {
                return baseAmount + change.spawnwChange;
            }
        }

        public void ChangeSpawn(CitySpawnChange change)
        {
            // The indexer adds a new override or replaces the one at that position, unlike the Add
            // used while loading.
            citySpawns[change.field] = change;
        }

        private float GetAISpawnRateByDifficulty()
        {
            switch (Services.GamePlaySettingsService.Difficulty)
            {
                case Difficulty.Easy:
                    return Services.MapModelService.AIUnitsSpawnEasy;
                case Difficulty.Medium:
                    return Services.MapModelService.AIUnitsSpawnMedium;
                case Difficulty.Hard:
                    return Services.MapModelService.AIUnitsSpawnHard;
                default:
                    // Any difficulty value other than the three handled throws.
                    throw new NotImplementedException();
            }
        }

        public string GetNameForTown()
        {
            return GetUniqueName(Settings.GetTownsNames);
        }

        public string GetNameForCapital()
        {
            return GetUniqueName(Settings.GetCapitalNames);
        }

        private string GetUniqueName(string[] array)
        {
            ArrayShuffler.Shuffle(array);

            // After the shuffle, the first name not yet used is recorded and returned, so each
            // game hands out names in random order without repeats.
            for (int i = 0; i < array.Length; i++)
            {
                if (!usedNames.Contains(array[i]))
                {
                    usedNames.Add(array[i]);
                    return array[i];
                }
            }

            // When every name in the array is taken, an error is logged and a random name is
            // returned even though it repeats.
            Log.Error("Can't find unique name for city!");
            return ArrayShuffler.RandomElement(array);
        }
    }
}
