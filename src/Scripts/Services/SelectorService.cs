/*
 * Handles clicks on units and fields for the faction whose turn it is: picking a unit, cancelling
 * the pick and ordering a move. pickedUnit holds the selected unit, and locked blocks new picks
 * while a move runs until the unit's move callback clears it. Unused units of the current faction
 * are highlighted while nothing is picked, and other units lose their highlight while one is
 * picked. OnGameStart and OnGameEnd add and remove the turn handlers as a pair, so one game's
 * handlers do not carry over into the next.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    public class SelectorService : Service, ISelectorService
    {
        public IUnit pickedUnit;
        private bool locked;

        public SelectorService() : base()
        {
        }


        public override void OnGameStart()
        {
            // On a new turn the current faction's units are highlighted and any pick from the last
            // turn is cancelled.
            Services.TurnService.OnNextTurn += ShowAviableUnits;
            Services.TurnService.OnNextTurn += UnpickUnit;
        }

        public override void OnGameEnd()
        {
            pickedUnit = null;
            locked = false;

            Services.TurnService.OnNextTurn -= ShowAviableUnits;
            Services.TurnService.OnNextTurn -= UnpickUnit;
        }


        public void FieldClicked(IField field)
        {
            Log.Info("CLICKED: " + field);

            // Clicks on fields do nothing while no unit is picked.
            if (pickedUnit == null) return;

            if (CanMoveTo(pickedUnit, field))
            {
                Log.Info("MOVE TO: " + field);
                
                // Set before MoveTo so UnitClicked ignores clicks until the move calls back and
                // clears it.
                locked = true;
                pickedUnit.MoveTo(field, () => locked = false);
            }

            Log.Info("UNPICK AFTER: " + field);
            // The unit is unpicked after every field click, whether the move was allowed or not.
            UnpickUnit();
        }

        public void UnpickUnit()
        {
            if (pickedUnit != null)
            {
                pickedUnit.Clickable.UnHighlight();
                pickedUnit.UnitUnpicked();

                // Runs while pickedUnit is still set, so during a move ShowAviableUnits leaves the
                // moving unit out of the highlight.
                ShowAviableUnits();

                pickedUnit = null;
            }
        }

        public void UnitClicked(IUnit unit)
        {
            Log.Info("CLICKED: " + unit);

            // No unit can be picked or clicked while a move is running.
            if (locked) return;

            if (pickedUnit == null)
            {
                Log.Info("PICKED: " + unit);

                pickedUnit = unit;
                pickedUnit.Clickable.Highlight();
                pickedUnit.UnitPicked();

                HideAviableUnits();
            }
            else if (pickedUnit == unit)
            {
                Log.Info("UNPICK: " + unit);
                UnpickUnit();
            }
            else
            {
                // Clicking a different unit counts as a click on its field, so the picked unit
                // tries to move there.
                FieldClicked(unit.Field);
            }
        }

        private bool CanMoveTo(IUnit unit, IField field)
        {
            // Moving to its own field is the defend order and is always allowed.
            if (unit.Field == field)
            {
                Log.Info("CAN MOVE TO: DEFEND " + field);
                return true;
            }

            // Both the reach check through pathfinding and the UnitsService capacity check must
            // pass; for example a field in reach that UnitsService reports as full is refused.
            var range = Services.PathFindingService.InRange(Services.MapService.Map, unit.Field, field, unit.Reach);
            var notFull = Services.UnitsService.CanMoveTo(unit, field);

            Log.Info("CAN REACH: " + range + " && NOT FULL: " + notFull);
            
            return range && notFull;
        }

        public void ShowAviableUnits()
        {
            var faction = Services.TurnService.Current;
            var units = Services.UnitsService.GetAllUnusedUnits(faction);
            // Leaves the moving unit without a highlight while a move is running.
            if (locked) units.Remove(pickedUnit);

            units.ForEach(u => u.Clickable.Highlight());
        }

        public void HideAviableUnits()
        {
            var faction = Services.TurnService.Current;
            var units = Services.UnitsService.GetAllUnusedUnits(faction);
            // The picked unit stays highlighted while every other unused unit of the current
            // faction loses its highlight.
            units.Remove(pickedUnit);

            units.ForEach(u => u.Clickable.UnHighlight());
        }

        public bool UnitInAction()
        {
            return locked;
        }
    }
}
