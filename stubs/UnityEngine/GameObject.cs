// Stand-in for Unity's UnityEngine.GameObject: components, active state, and membership of the running scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		Transform tr;
		bool active = true;
		/// <summary>Created while playing (a scene object); else an asset or prefab that gets no messages.</summary>
		internal bool live;
		internal bool keepOnLoad;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			live = Application.isPlaying;
			Attach(tr = new Transform());
			if (live) Engine.objects.Add(this);
			foreach (var type in components) AddComponent(type);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here; Unity throws when the tag is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.parentTransform is null || tr.parentTransform.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform) && !(tr is RectTransform)) {
				var rect = new RectTransform();
				tr.MoveTo(rect);
				components[components.IndexOf(tr)] = rect;
				rect.owner = this;
				tr.destroyed = true;
				return tr = rect;
			}
			if (typeof(Transform).IsAssignableFrom(type)) return tr;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && live) {
				Engine.behaviours.Add(mb);
				Engine.Refresh(this);
			}
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

		internal IEnumerable<GameObject> Hierarchy(bool includeInactive = true) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in tr.children.ToArray())
				foreach (var g in child.gameObject.Hierarchy(includeInactive)) yield return g;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) =>
			Hierarchy(includeInactive).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Hierarchy(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
	}
}
