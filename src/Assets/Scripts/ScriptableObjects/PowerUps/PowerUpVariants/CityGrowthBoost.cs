/*
 * Adds boost to the units increase of the city, owned by the field's faction, that is nearest the
 * field by path-finding distance.
 */
using Rendania.Services;
using System.Linq;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    [CreateAssetMenu(menuName = "Hex/PowerUps/CityGrowthBoost")]
    public class CityGrowthBoost : PowerUp
    {
        public int boost = 10;

        public override void Consume(IServices services, IField field)
        {
            var cities = services.CitiesService.Cities.FindAll((c) => c.Faction == field.FactionMember.Faction);
            // On a distance tie the earlier city is kept, since only a strictly smaller distance
            // replaces it.
            var closeCity = cities.Aggregate((f1, f2) => services.PathFindingService.Distance(field, f2.Field) < services.PathFindingService.Distance(field, f1.Field) ? f2 : f1);

            closeCity.ChengeUnitsIncrease(boost);
        }
    }
}
