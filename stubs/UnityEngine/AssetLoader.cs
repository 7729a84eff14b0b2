// Stand-in for Unity's asset deserialization: the JSON asset files of src/Assets (Resources, and the asset bundles'
// folders in StreamingAssets) read into objects field by field: fields and enums by name, a string in an asset or art
// field the path of another asset, "$type" naming the class of an abstract field; then OnEnable. Art that has no
// file is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	internal static class AssetLoader {
		static readonly Type[] art = { typeof(Sprite), typeof(AudioClip), typeof(RuntimeAnimatorController) };
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
		static Dictionary<string, List<Type>> typesByName;

		internal static bool IsArt(Type type) => art.Any(a => type.IsAssignableFrom(a) && type != typeof(Object));

		/// <summary>A blank art object named after the path (the type asked for; AudioClips last a second).</summary>
		internal static Object Placeholder(Type type, string path) {
			var o = (Object)Activator.CreateInstance(art.First(type.IsAssignableFrom), true);
			o.name = path;
			return o;
		}

		/// <summary>Reads a JSON asset file; created is told the asset before its fields are read, so that cycles resolve.</summary>
		internal static Object LoadFile(string file, Type type, Action<Object> created) =>
			Parse(file, root => ReadAsset(root, type, Path.GetFileNameWithoutExtension(file), created));

		/// <summary>Sets the fields of an existing object from a JSON asset file.</summary>
		internal static void FillFromFile(object target, string file) => Parse<object>(file, root => { Fill(target, root); return null; });

		static T Parse<T>(string file, Func<JsonElement, T> read) {
			try {
				using var doc = JsonDocument.Parse(File.ReadAllText(file), options);
				return read(doc.RootElement);
			} catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidOperationException || e is ArgumentException) {
				throw new FormatException($"Asset {file}: {e.Message}", e);
			}
		}

		static Object ReadAsset(JsonElement e, Type type, string name, Action<Object> created) {
			var actual = TypeOf(e, type);
			if (typeof(GameObject).IsAssignableFrom(actual) || typeof(Component).IsAssignableFrom(actual))
				throw new NotSupportedException("Scene objects are not JSON assets: " + actual.Name);
			var o = (Object)Activator.CreateInstance(actual, true);
			o.name = name;
			created?.Invoke(o);
			Fill(o, e);
			if (o is ScriptableObject) Engine.Send(o, "OnEnable");
			return o;
		}

		static object Read(JsonElement e, Type type) {
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (typeof(Object).IsAssignableFrom(type))
				return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), type) : ReadAsset(e, type, "", null);
			if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			if (type.IsPrimitive) return e.Deserialize(type);
			if (type.IsArray) {
				var items = e.EnumerateArray().ToArray();
				var array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Read(items[i], type.GetElementType()), i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in e.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
				return list;
			}
			var value = Activator.CreateInstance(TypeOf(e, type), true);
			Fill(value, e);
			return value;
		}

		static void Fill(object target, JsonElement e) {
			if (e.ValueKind != JsonValueKind.Object) throw new FormatException($"{target.GetType().Name} needs an object, not {e.ValueKind}");
			var fields = Cloner.Fields(target.GetType());
			foreach (var p in e.EnumerateObject()) {
				var f = Array.Find(fields, x => x.Name == p.Name || x.Name == $"<{p.Name}>k__BackingField");
				if (f != null) f.SetValue(target, Read(p.Value, f.FieldType));
				else if (p.Name == "name" && target is Object o) o.name = p.Value.GetString();
			}
		}

		/// <summary>The class named by "$type" (simple or full name), else the declared type.</summary>
		static Type TypeOf(JsonElement e, Type declared) {
			if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("$type", out var t)) {
				if (declared.IsAbstract || declared.IsInterface) throw new FormatException($"\"$type\" needed for {declared.Name}");
				return declared;
			}
			var name = t.GetString();
			if (typesByName == null || !typesByName.ContainsKey(name)) {
				typesByName = new Dictionary<string, List<Type>>();
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (var type in Types(a)) {
						Add(type.Name, type);
						if (type.FullName != null) Add(type.FullName, type);
					}
			}
			var found = typesByName.TryGetValue(name, out var list) ? list.FirstOrDefault(declared.IsAssignableFrom) : null;
			return found ?? throw new FormatException($"No type {name} that is a {declared.Name}");
		}

		static void Add(string name, Type type) {
			if (!typesByName.TryGetValue(name, out var list)) typesByName[name] = list = new List<Type>();
			list.Add(type);
		}

		static IEnumerable<Type> Types(Assembly a) {
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}
	}
}
