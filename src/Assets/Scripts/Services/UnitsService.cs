/*
 * Front for unit bookkeeping. It owns the field-to-unit dictionary and the unit list and passes
 * both to a register, an aggregator and a manager, so a change made through one helper is seen by
 * the others. Registration, queries and rule checks are forwarded unchanged, and the last kill,
 * move start and reinforcement are read from the manager. OnGameEnd clears both collections and
 * resets the manager's records.
 */
using System.Collections.Generic;
using Rendania.Model.Direction;
using UnitsServices;
using UnityEngine;

namespace Rendania.Services
{
    public class UnitsService : Service, IUnitsService
    {
        private readonly UnitsRegister register;
        private readonly UnitsAggregator aggregator;
        private readonly UnitsManager manager;

        /// <summary>
        /// These two collections are shared with the helpers by reference, so they are cleared in
        /// place rather than replaced.
        /// </summary>
        public List<IUnit> unitsList = new List<IUnit>();
        public Dictionary<IField, IUnit> units = new Dictionary<IField, IUnit>();

        /// <summary>
        /// The path-finding service is read once here and kept by the aggregator.
        /// </summary>
        public UnitsService()
        {
            register = new UnitsRegister(Services, unitsList, units);
            aggregator = new UnitsAggregator(units, unitsList, Services.PathFindingService);
            manager = new UnitsManager(Services, units);
        }

        public UnitDeath LastKilled => manager.LastKilled;
        public UnitMove LastStartedMove => manager.LastStartedMove;
        public UnitReinforce LastReinforced => manager.LastReinforced;

        public override void OnGameEnd()
        {
            units.Clear();
            unitsList.Clear();
            manager.Reset();
        }

        /// <summary>
        /// Returns null for an empty field instead of throwing.
        /// </summary>
        public IUnit GetUnitAt(IField field)
        {
            if (!units.ContainsKey(field)) return null;

            return units[field];
        }

        #region Registration

        public void Register(IUnit unit, IField field) => register.Register(unit, field);

        public void Unregister(IUnit unit, IField field) => register.Unregister(unit, field);

        public void AddUnits(IField field, int count) => register.AddUnits(field, count);

        #endregion

        #region Aggregation

        public void EnableUnits(Faction faction) => aggregator.EnableUnits(faction);

        public void DisableUnits(Faction faction) => aggregator.DisableUnits(faction);

        public int CountUnits(Faction faction) => aggregator.CountUnits(faction);

        /// <summary>
        /// Counts only units whose Used flag is still false.
        /// </summary>
        public int CountUnusedUnits(Faction faction) => aggregator.UnusedUnits(faction);

        /// <summary>
        /// Each of the faction's units is asked to remove itself; the collections change only as
        /// far as that removal does.
        /// </summary>
        public void RemoveAllUnits(Faction faction) => aggregator.RemoveAllUnits(faction);

        public List<IUnit> GetAllUnits() => aggregator.GetAllUnits();

        public List<IUnit> GetAllUnits(Faction faction) => aggregator.GetAllUnits(faction);

        public List<IUnit> GetAllUnusedUnits(Faction faction) => aggregator.GetAllUnusedUnits(faction);

        public List<IUnit> GetAllEnemyUnitsFor(Faction faction) => aggregator.GetAllEnemyUnitsFor(faction);

        public List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance) =>
            aggregator.GetAllUnitsInRange(faction, field, distance);

        /// <summary>
        /// Clears and fills the caller's list, so repeated queries can reuse one list.
        /// </summary>
        public void GetAllUnits(Faction faction, List<IUnit> toFill) =>
            aggregator.GetAllUnits(faction, toFill);

        #endregion

        #region Managment

        public bool FieldIsEmpty(IField field) => manager.FieldIsEmpty(field);

        public void MoveStarted(IUnit unit, IField field) => manager.MoveStarted(unit, field);

        /// <summary>
        /// Moves the unit's entry in the dictionary only; the unit list is left as it is.
        /// </summary>
        public void MovedTo(IUnit unit, IField field) => manager.MovedTo(unit, field);

        public void UnitUsed(IUnit unit) => manager.UnitUsed(unit);

        public FieldStatus GetFieldStatus(IField field, Faction faction) => manager.GetFieldStatus(field, faction);

        public bool CanMoveTo(IUnit unit, IField field) => manager.CanMoveTo(unit, field);

        /// <summary>
        /// Returns the number of moving soldiers that did not fit on the field.
        /// </summary>
        public int Reinforce(IUnit movingUnit, IField field) => manager.Reinforce(movingUnit, field);

        /// <summary>
        /// A returned factor below 1 means the moving unit won.
        /// </summary>
        public float Fight(IUnit movingUnit, IField field) => manager.Fight(movingUnit, field);

        public bool WillWin(IUnit movingUnit, IField field) => manager.WillWin(movingUnit, field);

        public bool FieldIsFull(IField field) => manager.FieldIsFull(field);

        public int FieldCapacityLeft(IField field) => manager.FieldCapacityLeft(field);

        public void UnitKilled(IUnit unit) => manager.UnitKilled(unit);

        public void AdjustToZoom(float zoomFactor) => manager.AdjustToZoom(zoomFactor);

        #endregion
    }
}
