/*
 * Fires once the base check passes and the last power usage came from the configured faction.
 */
namespace Rendania.Model.Direction
{
    public class PowerUsedTrigger : MapTriggerModel
    {
        public Faction faction;

        protected override bool ShouldTrigger()
        {
            if(!base.ShouldTrigger()) return false;
            return Services.RacesService.PowersManager.LastPowerUsage.faction == faction;
        }
    }
}
