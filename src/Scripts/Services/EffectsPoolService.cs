/*
 * Keeps finished visual effects for reuse, grouped by effect type, to cut down on loading new
 * ones. ShowEffect takes the first pooled instance of a type or loads a new one through
 * PrefabsService, then places and shows it; HideEffect puts an instance back under the shared
 * parent and into its type's list. OnGameEnd destroys every child of the shared parent and empties
 * the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using static UnityEngine.Object;

/// <summary>
/// Equality comparer for EffectType keys that compares values directly and hashes by the enum's
/// integer value.
/// </summary>
public struct EffectTypeComparer : IEqualityComparer<EffectType>
{
    public bool Equals(EffectType x, EffectType y)
    {
        return x == y;
    }

    public int GetHashCode(EffectType obj)
    {
        return (int)obj;
    }
}

namespace Rendania.Services
{
    public class EffectsPoolService : Service, IEffectsPoolService
    {
        /// <summary>
        /// Shared parent for pooled effects and for effects shown without shouldParent; OnGameEnd
        /// destroys all of its children.
        /// </summary>
        private readonly Transform effectsParent;
        public readonly Dictionary<EffectType, List<IVisualEffect>> pool =
            new Dictionary<EffectType, List<IVisualEffect>>(new EffectTypeComparer());


        public EffectsPoolService(Transform effectsParent) : base()
        {
            this.effectsParent = effectsParent;
        }


        public void ShowEffect(EffectType type, Transform transform, bool shouldParent = false)
        {
            ShowEffect(type, transform, Vector3.zero, shouldParent);
        }

        public void ShowEffect(EffectType type, Transform transform, Vector3 rotation, bool shouldParent = false)
        {
            IVisualEffect effect;
            // A type that has no list yet, or an empty one, falls through to loading a new
            // instance.
            if (pool.ContainsKey(type) && pool[type].Count > 0)
            {
                effect = pool[type][0];
                pool[type].Remove(effect);
                // A reused effect is parented again because it may still sit under the parent from
                // its last use or under effectsParent from HideEffect.
                effect.transform.SetParent(shouldParent ? transform : effectsParent);
            }
            else
            {
                effect = CreateNewEffect(type, transform, shouldParent);
            }

            // Only the position is copied from the target; the rotation is the given Euler angles
            // as a world rotation, Vector3.zero in the shorter overload.
            effect.transform.position = transform.position;
            effect.transform.rotation = Quaternion.Euler(rotation);
            effect.Show();
        }

        private IVisualEffect CreateNewEffect(EffectType type, Transform transform, bool shouldParent = false)
        {
            var parent = shouldParent ? transform : effectsParent;
            return Services.PrefabsService.LoadEffect(parent, type);
        }

        public void HideEffect(IVisualEffect effect)
        {
            // The list for a type is created on first return, so ShowEffect finds no pool for a
            // type until one of its effects has been hidden.
            if(!pool.ContainsKey(effect.Type))
            {
                pool[effect.Type] = new List<IVisualEffect>();
            }

            // Moving it under effectsParent means OnGameEnd also destroys pooled effects whose
            // last target was another transform.
            effect.transform.SetParent(effectsParent);
            pool[effect.Type].Add(effect);
        }

        public override void OnGameEnd()
        {
            // Counting down from the last child keeps the remaining indexes valid if destroying
            // removes a child at once.
            for (int i = effectsParent.childCount - 1; i >= 0; i--)
            {
                Destroyer.Destroy(effectsParent.GetChild(i).gameObject);
            }

            pool.Clear();
        }

        public void ShowPermanentEffect(EffectType type, Transform parent)
        {
            // The new effect is not added to the pool and no reference is kept, so it is reused
            // only if HideEffect is later called on it.
            CreateNewEffect(type, parent, true);
        }
    }
}
