/*
 * Applies the rules for units standing on fields: occupancy, moving, merging into friendly stacks
 * under a per-field cap, and combat decided by comparing combat points. It works on a
 * field-to-unit dictionary shared with the other unit helpers and reads the cap from the
 * controller settings on every use. The latest reinforcement, kill and move start are each kept as
 * a record until Reset clears them. Kills and move starts are also reported to the director
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rendania.Model.Direction;
using Rendania.Services;
using UnityEngine;

namespace UnitsServices
{
    public class UnitsManager
    {
        private readonly IServices services;
        private readonly Dictionary<IField, IUnit> units;

        public UnitsManager(IServices services, Dictionary<IField, IUnit> units)
        {
            this.services = services;
            this.units = units;
        }

        public UnitDeath LastKilled { get; private set; }
        public UnitMove LastStartedMove { get; private set; }
        public UnitReinforce LastReinforced { get; private set; }
        private int MaxUnitsPerField => services.Controller.Settings.UnitMaxCount;

        public bool FieldIsEmpty(IField field) => !units.ContainsKey(field);

        /// <summary>
        /// Does nothing when no units are registered. Otherwise it finds the unit's current field
        /// by scanning the values, moves the entry to the new field and tells the power-ups
        /// service. First throws if the unit is not in a non-empty map, and any entry already on
        /// the target field is overwritten.
        /// </summary>
        public void MovedTo(IUnit unit, IField field)
        {
            if (units.Count == 0) return;

            var prev = units.First(k => k.Value == unit).Key;
            units.Remove(prev);
            units[field] = unit;

            services.PowerUpsService.UnitMovedTo(field, unit.FactionMember.Faction);
        }

        public FieldStatus GetFieldStatus(IField field, Faction faction)
        {
            if (FieldIsEmpty(field)) return FieldStatus.Empty;
            if (units[field].FactionMember.Faction == faction) return FieldStatus.Friendly;
            return FieldStatus.Enemy;
        }

        /// <summary>
        /// Empty and enemy fields are always allowed, since entering an enemy field means a fight.
        /// A friendly field is allowed only while its stack is below the cap: with a cap of 10, a
        /// stack of 10 refuses.
        /// </summary>
        public bool CanMoveTo(IUnit unit, IField field)
        {
            var status = GetFieldStatus(field, unit.FactionMember.Faction);
            if (status == FieldStatus.Empty || status == FieldStatus.Enemy) return true;

            if (units[field].Count < MaxUnitsPerField) return true;

            return false;
        }

        //returns count of units that could not be added
        public int Reinforce(IUnit movingUnit, IField field)
        {
            if (FieldIsEmpty(field))
                throw new Exception($"Trying to reinforce unit on {field} but that field is empty!");

            var staying = units[field];

            staying.Disable();
            LastReinforced = new UnitReinforce(staying.Id, staying.FactionMember.Faction,
                new Vector2Int(staying.Field.X, staying.Field.Y));

            var combinedSize = movingUnit.Count + staying.Count;
            var overflow = combinedSize > MaxUnitsPerField;
            var addCount = overflow
                ? MaxUnitsPerField - staying.Count
                : movingUnit.Count;

            // The staying stack takes the moving unit's morale along with the added soldiers.
            staying.Reinforce(addCount, movingUnit.Morale);

            return movingUnit.Count - addCount;
        }

        /// <summary>
        /// The win factor is the staying points divided by the moving points, and the staying unit
        /// takes damage of the inverse ratio. Example: staying 30 against moving 60 gives 0.5, so
        /// the mover wins and the defender takes damage of 2. At exactly 1 the defender wins. Only
        /// the defender is damaged here. The morale service hears only about wins by the mover. The
        /// factor is returned to the caller.
        /// </summary>
        public float Fight(IUnit movingUnit, IField field)
        {
            var staying = units[field];
            var winFactor = (float)staying.GetCombatPoints() / movingUnit.GetCombatPoints();
            staying.PercentageDamage(1 / winFactor);
            var winner = winFactor < 1 ? movingUnit : staying;
            var looser = winner == movingUnit ? staying : movingUnit;

            if (movingUnit == winner)
            {
                services.MoraleService.UnitWonAttack(movingUnit, looser.FactionMember.Faction);
            }

            return winFactor;
        }

        /// <summary>
        /// Uses the same ratio test as Fight, with no damage or notifications, so callers can
        /// predict the outcome.
        /// </summary>
        public bool WillWin(IUnit movingUnit, IField field)
        {
            var staying = units[field];
            var winFactor = (float)staying.GetCombatPoints() / movingUnit.GetCombatPoints();
            return winFactor < 1;
        }

        public void UnitUsed(IUnit unit)
        {
            unit.Disable();
            services.TurnService.UnitUsed(unit.FactionMember.Faction);
        }

        public bool FieldIsFull(IField field)
        {
            return FieldCapacityLeft(field) <= 0;
        }

        /// <summary>
        /// An empty field offers the full cap. The result drops to zero or below once the stack
        /// reaches the cap, which is what FieldIsFull tests.
        /// </summary>
        public int FieldCapacityLeft(IField field)
        {
            if (FieldIsEmpty(field)) return MaxUnitsPerField;

            return MaxUnitsPerField - units[field].Count;
        }

        public void UnitKilled(IUnit unit)
        {
            LastKilled = new UnitDeath(unit.Id, unit.FactionMember.Faction);
            services.DirectorService.UnitKilled();
        }

        public void MoveStarted(IUnit unit, IField field)
        {
            LastStartedMove = new UnitMove(unit.Id, new Vector2Int(field.X, field.Y));
            services.DirectorService.UnitMoveStarted();
        }

        /// <summary>
        /// Clears the three last-event records so that no values remain from a previous game.
        /// </summary>
        public void Reset()
        {
            LastKilled = null;
            LastReinforced = null;
            LastStartedMove = null;
        }

        public void AdjustToZoom(float zoomFactor)
        {
            foreach (var unit in units.Values)
            {
                unit.AdjustToZoom(zoomFactor);
            }
        }
    }
}
