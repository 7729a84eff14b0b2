// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and ScriptableObject: names, Unity's "destroyed equals null", Instantiate, Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => $"{name} ({GetType().Name})";

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
			(T)Cloner.Clone(original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object {
			var copy = (T)Cloner.Clone(original, parent, false);
			var t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		/// <summary>Destroys at the end of the current frame (at once while not playing), or after t seconds.</summary>
		public static void Destroy(Object obj, float t = 0f) {
			if (obj is null || obj.destroyed) return;
			// While not playing this destroys at once, unlike Unity, which in edit mode logs an
			// error asking for DestroyImmediate.
			if (!Application.isPlaying) Engine.DestroyNow(obj);
			else if (t > 0) Engine.timedDestroys.Add((obj, Time.time + t));
			else Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is null) return;
			while (go.transform.parentTransform != null) go = go.transform.parentTransform.gameObject;
			go.keepOnLoad = true;
		}
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner?.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour mb) Engine.Reconcile(mb); }
		}
		public bool isActiveAndEnabled => isEnabled && owner != null && owner.activeInHierarchy;
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type) {
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Send(so, "Awake");
			Engine.Send(so, "OnEnable");
			return so;
		}
	}
}
