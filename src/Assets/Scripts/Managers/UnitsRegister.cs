/*
 * Adds units to and removes them from the shared field map and unit list, keeping both collections
 * in step, and adds soldiers to the unit on a field. Each method throws when the field's occupancy
 * is not what it expects: registering onto an occupied field, or unregistering or adding on an
 * empty one.
 */
using System;
using System.Collections.Generic;
using Rendania.Services;
using UnityEngine;

namespace UnitsServices
{
    public class UnitsRegister
    {
        private readonly Transform unitsParent;
        private readonly Dictionary<IField, IUnit> units;
        private readonly List<IUnit> unitsList;

        public UnitsRegister(IServices services, List<IUnit> unitsList, Dictionary<IField, IUnit> units)
        {
            this.units = units;
            this.unitsList = unitsList;
        }

        public void Register(IUnit unit, IField field)
        {
            if (units.ContainsKey(field))
                throw new Exception($"Already registred unit on {field}");

            unitsList.Add(unit);
            units[field] = unit;
        }

        public void Unregister(IUnit unit, IField field)
        {
            if (!units.ContainsKey(field))
                throw new Exception($"No unit on {field}");

            // The list entry is removed by unit and the map entry by field, so the caller must
            // pass the field the unit actually stands on.
            unitsList.Remove(unit);
            units.Remove(field);
        }

        public void AddUnits(IField field, int count)
        {
            if (!units.ContainsKey(field))
                throw new Exception($"{field} have no unit!");

            var unit = units[field];
            // The added soldiers take the unit's own morale, so it stays unchanged.
            unit.Reinforce(count, unit.Morale);
        }
    }
}
