/*
 * Declares showing, hiding and permanently showing pooled visual effects by EffectType under a
 * parent Transform.
 */
using UnityEngine;

namespace Rendania.Services {
  public interface IEffectsPoolService : IService {

    void ShowEffect(EffectType type, Transform parent, bool shouldParent = false);

    /// <summary>
    /// Adds a direction vector. As in the first overload, shouldParent defaults to false.
    /// </summary>
    void ShowEffect(EffectType type, Transform parent, Vector3 direction, bool shouldParent = false);
    
    void HideEffect(IVisualEffect unitEffect);

    void ShowPermanentEffect(EffectType type, Transform parent);

  }
}
