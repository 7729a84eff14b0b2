/*
 * Fires when the base check passes and the last killed unit has this id.
 */
namespace Rendania.Model.Direction
{
    public class UnitKilledTrigger : MapTriggerModel
    {
        public int id;


        protected override bool ShouldTrigger()
        {
            return base.ShouldTrigger() && Services.UnitsService.LastKilled.unitId == id;
        }
    }
}
