/*
 * Reinforces the unit on the consumed field by boost, passing that unit's current morale as the
 * second argument.
 */
using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    [CreateAssetMenu(menuName = "Hex/PowerUps/UnitsBoost")]
    public class UnitsBoost : PowerUp
    {
        public int boost = 20;

        public override void Consume(IServices services, IField field)
        {
            IUnit unit = services.UnitsService.GetUnitAt(field);

            unit.Reinforce(boost, unit.Morale);
        }
    }
}
