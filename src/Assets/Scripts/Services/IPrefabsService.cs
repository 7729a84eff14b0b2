/*
 * Declares loading a race's unit or a typed effect under a parent Transform.
 */
using UnityEngine;

namespace Rendania.Services {
  public interface IPrefabsService : IService {
    IUnit LoadUnit(Transform parent, Race race);

    IVisualEffect LoadEffect(Transform parent, EffectType type);
  }
}
