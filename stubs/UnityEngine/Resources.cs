// Stand-in for Unity's Resources and AssetBundle: registered objects, JSON assets under src/Assets, blank placeholders for missing art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Stand-in only: makes Load(path) answer obj (prefabs the host builds).</summary>
		public static void Register(string path, Object obj) => registered[path] = obj;

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));

		/// <summary>A registered object, else the JSON asset Resources/path.json, else a placeholder where type is art, else null.</summary>
		public static Object Load(string path, Type type) {
			if (registered.TryGetValue(path, out var r)) return Fit(r, type);
			if (cache.TryGetValue(path, out var c) && c) return Fit(c, type);
			var file = Path.Combine(Application.dataPath, "Resources", path + ".json");
			if (File.Exists(file)) return Fit(AssetLoader.LoadFile(file, type, o => cache[path] = o), type);
			if (!AssetLoader.IsArt(type)) return null;
			// For a missing art asset this returns a cached placeholder, unlike Unity, which
			// returns null.
			return cache[path] = AssetLoader.Placeholder(type, path);
		}

		static Object Fit(Object o, Type type) =>
			type.IsInstanceOfType(o) ? o : o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;

		/// <summary>
		/// Nothing is freed here, unlike Unity, which unloads assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation().Queue(null);

		internal static void Reset() {
			registered.Clear();
			cache.Clear();
		}
	}

	/// <summary>A folder of JSON assets.</summary>
	public class AssetBundle : Object {
		static readonly List<AssetBundle> loaded = new List<AssetBundle>();
		readonly string folder;
		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder); }

		public static AssetBundleCreateRequest LoadFromFileAsync(string path) {
			var request = new AssetBundleCreateRequest();
			request.Queue(() => {
				if (!Directory.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return; }
				loaded.Add(request.assetBundle = new AssetBundle(path));
			});
			return request;
		}

		public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
		public Object LoadAsset(string name, Type type) {
			if (assets.TryGetValue(name, out var o)) return type.IsInstanceOfType(o) ? o : null;
			var file = Path.Combine(folder, name + ".json");
			return File.Exists(file) ? AssetLoader.LoadFile(file, type, a => assets[name] = a) : null;
		}

		public void Unload(bool unloadAllLoadedObjects) {
			loaded.Remove(this);
			if (unloadAllLoadedObjects) foreach (var a in assets.Values) a.destroyed = true;
			assets.Clear();
			destroyed = true;
		}

		public static void UnloadAllAssetBundles(bool unloadAllObjects) {
			foreach (var b in loaded.ToArray()) b.Unload(unloadAllObjects);
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation {
		public AssetBundle assetBundle { get; internal set; }
	}
}
