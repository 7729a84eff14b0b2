/*
 * Gives the faction owning the consumed field a power charge through the races service.
 */
using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    [CreateAssetMenu(menuName = "Hex/PowerUps/PowerResetBoost")]
    public class PowerResetBoost : PowerUp
    {
        public override void Consume(IServices services, IField field)
        {
            services.RacesService.AddPowerChage(field.FactionMember.Faction);
        }
    }
}
