/*
 * Declares unit bookkeeping on the map: registration per field, counting and listing by faction,
 * use and move tracking, field capacity, reinforcement, fights and kills, and the last death, move
 * and reinforcement records.
 */
using System.Collections.Generic;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services {
  public interface IUnitsService : IService {

    UnitDeath LastKilled { get; }

    UnitMove LastStartedMove { get; }

    UnitReinforce LastReinforced { get; }

    void Register(IUnit unit, IField field);

    void Unregister(IUnit unit, IField field);

    void AddUnits(IField field, int count);

    int CountUnits(Faction faction);

    int CountUnusedUnits(Faction faction);

    void EnableUnits(Faction faction);

    void DisableUnits(Faction faction);

    void RemoveAllUnits(Faction faction);

    List<IUnit> GetAllUnits();

    List<IUnit> GetAllUnits(Faction faction);

    List<IUnit> GetAllUnusedUnits(Faction faction);

    List<IUnit> GetAllEnemyUnitsFor(Faction faction);

    List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance);

    /// <summary>
    /// Fills a caller-supplied list instead of returning one, so a caller can reuse one list across
    /// calls.
    /// </summary>
    void GetAllUnits(Faction faction, List<IUnit> toFill);

    void UnitUsed(IUnit unit);

    void MoveStarted(IUnit unit, IField field);

    void MovedTo(IUnit unit, IField field);

    bool FieldIsEmpty(IField field);

    bool FieldIsFull(IField field);

    bool CanMoveTo(IUnit unit, IField field);

    int FieldCapacityLeft(IField field);

    int Reinforce(IUnit movingUnit, IField field);

    /// <summary>
    /// Fight returns a float, while WillWin returns only a bool for the same unit and field.
    /// </summary>
    float Fight(IUnit movingUnit, IField field);

    bool WillWin(IUnit movingUnit, IField field);

    void UnitKilled(IUnit unit);

    FieldStatus GetFieldStatus(IField field, Faction faction);

    void AdjustToZoom(float zoomFactor);

    IUnit GetUnitAt(IField field);
  }
}
