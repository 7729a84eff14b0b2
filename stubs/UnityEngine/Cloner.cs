// Stand-in for Unity's object copying behind Object.Instantiate: serialized fields copied deep, references inside the copy pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Type[] core = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized]; inherited too.
		/// In the engine's own types every field but those of the object core.</summary>
		internal static FieldInfo[] Fields(Type type) {
			if (fieldCache.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object) && !core.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((!f.IsInitOnly || t.Assembly == engine) && !f.IsDefined(typeof(NonSerializedAttribute)) &&
						(f.IsPublic || t.Assembly == engine || f.IsDefined(typeof(SerializeField))))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays) {
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is ScriptableObject so) {
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, map);
				copy.name = so.name + "(Clone)";
				Engine.Send(copy, "Awake");
				Engine.Send(copy, "OnEnable");
				return copy;
			}
			var source = original as GameObject ?? (original as Component)?.gameObject
				?? throw new NotSupportedException("Instantiate of " + original.GetType().Name);
			Engine.Build(() => {
				var root = CopyObjects(source, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c) CopyFields(c, pair.Value, map);
				root.name = source.name + "(Clone)";
				if (parent != null) root.transform.SetParent(parent, worldPositionStays);
				Engine.Refresh(root);
			});
			return (Object)map[original];
		}

		static GameObject CopyObjects(GameObject source, Dictionary<object, object> map) {
			var g = new GameObject(source.name) { tag = source.tag };
			g.SetActive(source.activeSelf);
			map[source] = g;
			var st = source.transform;
			var t = st is RectTransform ? g.AddComponent<RectTransform>() : g.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (var c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					var copy = g.AddComponent(c.GetType());
					if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
					map[c] = copy;
				}
			foreach (var child in st.children)
				CopyObjects(child.gameObject, map).transform.SetParent(t, false);
			return g;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map) {
			foreach (var f in Fields(source.GetType())) {
				var value = Copy(f.GetValue(source), map, out bool ok);
				if (ok) f.SetValue(target, value);
			}
		}

		static object Copy(object value, Dictionary<object, object> map, out bool ok) {
			ok = true;
			switch (value) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return value;
				// Plain delegate fields are copied here, with any target inside the copy pointed
				// at its copy; Unity does not serialize delegates, so its copy keeps the field's
				// initializer value instead.
				case Delegate d:
					return Delegate.Combine(d.GetInvocationList().Select(x =>
						x.Target != null && map.TryGetValue(x.Target, out var to) ? Delegate.CreateDelegate(x.GetType(), to, x.Method) : x).ToArray());
			}
			var type = value.GetType();
			if (type.IsValueType) return value;
			if (value is Array array) {
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, out _), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) copy.Add(Copy(item, map, out _));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true || type.Assembly == engine) {
				// The map keeps one copy per source object, so two fields sharing an instance
				// still share it in the copy; Unity's serializer, without [SerializeReference],
				// gives each field its own instance.
				if (map.TryGetValue(value, out var done)) return done;
				var copy = Activator.CreateInstance(type, true);
				map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			ok = false;
			return null;
		}
	}
}
