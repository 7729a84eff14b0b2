/*
 * Fires when the last started unit move belongs to unitId and ends on one of fields; UnitMove
 * records that pair of unit and field.
 */
using UnityEngine;

namespace Rendania.Model.Direction
{
    public class UnitMovedTrigger : MapTriggerModel
    {
        public int unitId = -1;
        public Vector2Int[] fields;
        

        protected override bool ShouldTrigger()
        {
            if(!base.ShouldTrigger()) return false;
            UnitMove lastMove = Services.UnitsService.LastStartedMove;
            if(lastMove == null ) return false;
            return IdMatch(lastMove) && FieldsMatch(lastMove);
        }

        private bool IdMatch(UnitMove lastMove)
        {
            // This is exact equality, so the default -1 matches only a move recorded with id -1.
            return lastMove.unitId == unitId;
        }

        private bool FieldsMatch(UnitMove lastMove)
        {
            // An empty fields array accepts a move to any field.
            return fields.Length == 0 || fields.Contains(lastMove.field);
        }
    }

    public class UnitMove
    {
        public int unitId;
        public Vector2Int field;

        public UnitMove(int unitId, Vector2Int field)
        {
            this.unitId = unitId;
            this.field = field;
        }
    }
}
