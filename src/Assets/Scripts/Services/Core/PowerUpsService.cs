/*
 * Tracks power-ups placed on fields. On each turn of a non-campaign map, TryToSpawn counts turns
 * without a spawn and CanSpawn decides whether to place one on a random free field. When a unit
 * moves onto a field, UnitMovedTo consumes its power-up: it runs the consumption delegate,
 * destroys the object, records LastConsumption and notifies the director. Game end clears the
 * registry and unsubscribes from the turn event.
 */
using System;
using System.Collections.Generic;
using Rendania;
using Rendania.Model;
using Rendania.Services;
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Rendania.Services {
public class PowerUpsService : Service, IPowerUpsService {
    /// <summary>
    /// At most one power-up per field.
    /// </summary>
    readonly Dictionary<IField, PowerUpData> powerUps;
    int turnsWithoutSpawn;

    public PowerUpUsage LastConsumption { get; private set; }

    public PowerUpsService() {
        powerUps = new Dictionary<IField, PowerUpData>();
    }

    public override void OnGameStart() {
        Services.TurnService.OnNextTurn += TryToSpawn;
        turnsWithoutSpawn = 0;
    }

    public override void OnGameEnd() {
        powerUps.Clear();
        Services.TurnService.OnNextTurn -= TryToSpawn;
    }

    public List<IField> GetPowerUpsFields() {
        return new List<IField>(powerUps.Keys);
    }

    public bool FieldIsEmpty(IField field) => !powerUps.ContainsKey(field);

    /// <summary>
    /// Campaign maps never spawn, and the counter does not move on them. The counter is reset after
    /// a spawn attempt even when no field was found.
    /// </summary>
    void TryToSpawn() {
        if(Services.MapService.IsCampaignMap) return;
        if(!CanSpawn()) {
            turnsWithoutSpawn++;
            return;
        }

        Spawn();
        turnsWithoutSpawn = 0;
    }

    void Spawn() {
        var powerUp = Settings.GetRandomPowerUp();
        var field = FindFieldForSpawn();
        if(field == null) return;

        Spawn(powerUp, field);
    }

    /// <summary>
    /// Any power-up already on the field is destroyed and replaced, which matters for SpawnPowerUp
    /// because it can target an occupied field.
    /// </summary>
    void Spawn(PowerUpData powerUp, IField field) {
        if(powerUps.ContainsKey(field)) {
            ClearPowerUp(powerUps[field], field);
        }
        powerUp.instance = UnityEngine.Object.Instantiate(powerUp.prefab, field.Transform);
        powerUps.Add(field, powerUp);
    }

    public void UnitMovedTo(IField field, Faction faction) {
        if(powerUps.ContainsKey(field)) {
            ConsumePowerUp(field, faction);
        }
    }

    /// <summary>
    /// The consumption delegate runs while the power-up is still registered; the record and the
    /// director notice come after it is removed.
    /// </summary>
    void ConsumePowerUp(IField field, Faction faction) {
        PowerUpData powerUp = powerUps[field];
        powerUp.consumption(Services, field);
        Controller.SoundsManager.PlaySoundEffect(Controller.SoundReferences.Powerup);
        ClearPowerUp(powerUp, field);

        PowerUpConsumed(field, faction);
    }

    void PowerUpConsumed(IField field, Faction faction) {
        LastConsumption = new PowerUpUsage(faction, field.ToVector());
        Services.DirectorService.PowerUpConsumed();
    }

    void ClearPowerUp(PowerUpData powerUp, IField field) {
        UnityEngine.Object.Destroy(powerUp.instance);
        powerUps.Remove(field);
    }

    /// <summary>
    /// Example: with min 2, max 5 and chance 30, counts 0 to 1 never spawn, 2 to 5 roll 0 to 99
    /// against 30, and 6 or more always spawn.
    /// </summary>
    bool CanSpawn() {
        if(turnsWithoutSpawn < Settings.PowerUpsMinTurnsBetweenSpawns) return false;
        if(turnsWithoutSpawn > Settings.PowerUpsMaxTurnsBetweenSpawns) return true;
        return UnityEngine.Random.Range(0, 100) < Settings.PowerUpsChanceToSpawn;
    }

    /// <summary>
    /// Returns null when no field qualifies, and Spawn then skips the turn.
    /// </summary>
    IField FindFieldForSpawn() {
        var fieldsToSpawn = Services.MapService.Map.fields.FindAll(CanSpawnOn);
        if(fieldsToSpawn.Count < 1) {
            Log.Warning("No field for powerUp spawn, it should be nearly imposible.");
            return null;
        }
        return fieldsToSpawn.RandomElement();
    }

    bool CanSpawnOn(IField field) =>
        !field.IsCity() &&
        field.Accessible &&
        Services.UnitsService.FieldIsEmpty(field) &&
        !powerUps.ContainsKey(field);

    /// <summary>
    /// Null when the field has no power-up.
    /// </summary>
    public PowerUpType? GetPowerUp(IField field) {
        if(powerUps.ContainsKey(field)) {
            return powerUps[field].type;
        }
        return null;
    }

    public void SpawnPowerUp(PowerUpType type, IField field) {
        Spawn(Settings.GetPowerUp(type), field);
    }
}
}
