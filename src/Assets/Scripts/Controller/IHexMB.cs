/*
 * Exposes a component's gameObject and transform; the lowercase names match Unity's own Component
 * members.
 */
using UnityEngine;

public interface IHexMB {
	GameObject gameObject { get; }

	Transform transform { get; }
}
