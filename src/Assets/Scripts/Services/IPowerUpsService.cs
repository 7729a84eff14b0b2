/*
 * Declares power-up fields, lookup, spawning and movement reporting, plus the last consumption.
 */
using System.Collections.Generic;
using Rendania.Services;
using ScriptableObjects.PowerUps;

namespace Rendania.Services {
  public interface IPowerUpsService : IService {

    PowerUpUsage LastConsumption { get; }

    List<IField> GetPowerUpsFields();

    bool FieldIsEmpty(IField field);
    
    /// <summary>
    /// Returns a nullable PowerUpType, so a field without a power-up can yield null.
    /// </summary>
    PowerUpType? GetPowerUp(IField field);

    void SpawnPowerUp(PowerUpType type, IField field);

    void UnitMovedTo(IField field, Faction faction);
  }
}
