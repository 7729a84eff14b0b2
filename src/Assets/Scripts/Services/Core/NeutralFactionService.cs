/*
 * Adds neutral units on maps that enable the neutral faction. OnGameStart resets the spawn counter
 * and removes the neutral power charge. SpawnUnits works out a count under three caps, collects
 * eligible fields away from capitals, shuffles them with the map's random source and loads unit
 * stacks whose size grows with the turn count.
 */
using System;
using System.Collections.Generic;
using Rendania;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services {
public class NeutralFactionService : Service, INeutralFactionService {
    /// <summary>
    /// Total spawned over the whole game, checked against MaxNeutralUnitsWholeGame.
    /// </summary>
    int spawnedUnits;
    /// <summary>
    /// Reused on each search; FindFieldsToSpawnOn returns this same list, so its contents are
    /// replaced on the next call.
    /// </summary>
    readonly List<IField> reusableList = new List<IField>();
    public override void OnGameStart() {
        spawnedUnits = 0;
        Services.RacesService.RemovePowerCharge(Faction.Neutral);
    }

    public void SpawnUnits() {
        if(!Services.MapService.NeutralFaction) return;
        Spawn(CalculateAmountToSpawn(Services.UnitsService.GetAllUnits(Faction.Neutral).Count));
    }

    void Spawn(int toSpawn) {
        if(toSpawn <= 0) return;
        var toSpawnOn = FindFieldsToSpawnOn();
        if(toSpawnOn.Count == 0) {
            Log.Warning("Can't find any field to spawn neutral unit on!");
            return;
        }
        // Limited to the fields available; for example, wanting 3 with only 2 fields spawns 2.
        SpawnOn(toSpawnOn, Mathf.Min(toSpawn, toSpawnOn.Count));
    }

    void SpawnOn(List<IField> fields, int count) {
        fields.Shuffle(Services.MapService.MapRandom);
        for(int i = 0; i < count; i++) {
            Services.UnitsPoolService.LoadUnit(new UnitSetupCommand(RandomUnitsNum(), fields[i], Faction.Neutral), Race.Neutral, null);
        }
        spawnedUnits += count;
    }

    /// <summary>
    /// Example: a base roll of 4 with multiplier 0.1 at turn 10 gives 4*(1+1)=8, truncated to an
    /// int and capped at UnitMaxCount.
    /// </summary>
    int RandomUnitsNum() {
        float turnsMultiplayer = Settings.NeutralSpawnPerTurnMultiplayer * Services.TurnService.TurnCount;
        int baseUnitsToSpawn = (int)(UnityEngine.Random.Range(Settings.MinBasicNeutralUnitSpawn, Settings.MaxBasicNeutralUnitSpawn) * (1f + turnsMultiplayer));
        return Mathf.Min(Settings.UnitMaxCount, baseUnitsToSpawn);
    }

    /// <summary>
    /// Starts at the minimum and rolls once for each slot from the minimum up to the maximum,
    /// adding one per success. Example: min 1, max 4 gives three rolls, so the result is 1 to 4. If
    /// the caps push the maximum below the minimum, even to a negative value, the maximum is
    /// returned and Spawn does nothing for values up to 0.
    /// </summary>
    int CalculateAmountToSpawn(int current) {
        int maxToSpawn = GetPossibleUnitsCount(current);
        int amount = Settings.MinNeutralUnitsPerTurn;
        for(int i = amount; i < maxToSpawn; i++) {
            if(UnityEngine.Random.Range(0f, 1f) < Settings.NeutralUnitsSpawnChance) {
                amount++;
            }
        }
        return Mathf.Min(maxToSpawn, amount);
    }

    /// <summary>
    /// Takes the smallest of three limits: room on the board, room left for the whole game, and the
    /// per-turn limit.
    /// </summary>
    int GetPossibleUnitsCount(int current) {
        int maxCount = Mathf.Min(Settings.MaxNeutralUnits - current, Settings.MaxNeutralUnitsWholeGame - spawnedUnits);
        return Mathf.Min(maxCount, Settings.MaxNeutralUnitsPerTurn);
    }

    List<IField> FindFieldsToSpawnOn() {
        reusableList.Clear();
        var fields = Services.MapService.Map.fields;
        for(int i = 0; i < fields.Count; i++) {
            if(CanSpawnOn(fields[i])) reusableList.Add(fields[i]);
        }
        return reusableList;
    }

    bool CanSpawnOn(IField field) =>
        field.Accessible &&
        !field.IsCity() &&
        Services.UnitsService.FieldIsEmpty(field) &&
        Services.PowerUpsService.FieldIsEmpty(field) &&
        IsNotCloseToAnyCapital(field);

    /// <summary>
    /// A field qualifies only if its path distance to every capital is at least
    /// MinCapitalDistanceToNeutralSpawn.
    /// </summary>
    bool IsNotCloseToAnyCapital(IField field) {
        for(var j = 0; j < Services.CitiesService.Capitals.Count; j++) {
            if(Services.PathFindingService.Distance(Services.CitiesService.Capitals[j], field) < Settings.MinCapitalDistanceToNeutralSpawn) return false;
        }
        return true;
    }
}
}
