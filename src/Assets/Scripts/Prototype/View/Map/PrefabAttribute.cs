using System;
using System.Reflection;

// The Resources path of the prefab that carries a component of this class.
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class PrefabAttribute : Attribute {
	public string Path { get; }

	public PrefabAttribute(string path) {
		Path = path;
	}

	public static string PrefabPath<T>() {
		var attribute = typeof(T).GetCustomAttribute<PrefabAttribute>();
		if (attribute == null)
			throw new MissingAssetException($"No prefab path given for {typeof(T).Name}");
		return attribute.Path;
	}
}
