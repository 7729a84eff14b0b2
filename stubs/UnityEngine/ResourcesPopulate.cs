// Stand-in for what Unity's editor does with a scene or prefab component's serialized fields: pours the JSON asset
// Resources/<path>.json into an existing object (a MonoBehaviour such as Settings), read as assets are read.
using System.IO;

namespace UnityEngine {
	public static class ResourcesPopulate {
		/// <summary>Sets target's fields from Resources/path.json: asset paths loaded through Resources, the rest as in assets.</summary>
		public static void Populate(Object target, string path) {
			var file = Path.Combine(Application.dataPath, "Resources", path + ".json");
			if (!File.Exists(file)) throw new FileNotFoundException("No asset " + path, file);
			AssetLoader.FillFromFile(target, file);
		}
	}
}
