/*
 * Adds boost to the morale of the unit standing on the consumed field through
 * AddMoraleWithoutLimit.
 */
using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    [CreateAssetMenu(menuName = "Hex/PowerUps/MoraleBoost")]
    public class MoraleBoost : PowerUp
    {
        public int boost = 20;

        public override void Consume(IServices services, IField field)
        {
            IUnit unit = services.UnitsService.GetUnitAt(field);

            unit.AddMoraleWithoutLimit(boost);
        }
    }
}
