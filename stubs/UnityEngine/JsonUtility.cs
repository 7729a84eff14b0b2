// Stand-in for Unity's JsonUtility on System.Text.Json: the fields Unity serializes (public and [SerializeField]), enums as numbers.
using System;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public static class JsonUtility {
		static readonly JsonSerializerOptions options = Options(false), pretty = Options(true);

		static JsonSerializerOptions Options(bool indented) {
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info => {
				if (info.Kind != JsonTypeInfoKind.Object || info.Type.Namespace?.StartsWith("System") == true) return;
				info.Properties.Clear();
				// Collections in System namespaces keep their default converters, so a public
				// Dictionary field is written and read here, while Unity's JsonUtility skips it.
				foreach (var f in Cloner.Fields(info.Type)) {
					var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = f.GetValue;
					p.Set = f.SetValue;
					info.Properties.Add(p);
				}
			});
			return new JsonSerializerOptions { TypeInfoResolver = resolver, WriteIndented = indented };
		}

		public static string ToJson(object obj, bool prettyPrint = false) =>
			obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) =>
			string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, options);
	}
}
