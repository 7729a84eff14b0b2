using System;
using System.Collections.Generic;
using UnityEngine;

namespace Z.EditorExt {
	// Finds a component on this object or its children once and keeps it for the next calls.
	public class ComponentCache : MonoBehaviour {
		private readonly Dictionary<Type, Component> cached = new Dictionary<Type, Component>();

		public T Get<T>() where T : Component {
			if (cached.TryGetValue(typeof(T), out var component) && component)
				return (T)component;

			var found = GetComponentInChildren<T>(true);
			if (found)
				cached[typeof(T)] = found;
			return found;
		}
	}
}
