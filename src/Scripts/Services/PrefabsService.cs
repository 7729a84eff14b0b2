/*
 * Instantiates unit and effect prefabs taken from the controller's asset references under the
 * given parent; a unit is returned as the Unit component found on the clone.
 */
using UnityEngine;
using Rendania.View;

namespace Rendania.Services {

  public class PrefabsService : Service, IPrefabsService {

    public IUnit LoadUnit(Transform parent, Race race) {
      Unit prefab = Services.Controller.AssetsReferences.GetUnitPrefab(race);
      return UnityEngine.Object.Instantiate(prefab, parent).GetComponent<Unit>();
    }

    public IVisualEffect LoadEffect(Transform parent, EffectType type) {
      VisualEffect prefab = Services.Controller.AssetsReferences.GetEffectPrefab(type);
      return UnityEngine.Object.Instantiate(prefab, parent);
    }
  }
}
