using UnityEngine;

public static class ComponentExtensions {
	// The component T of the child found at path (as Transform.Find takes it).
	public static T GetComponentInChild<T>(this Component component, string path) {
		var child = component.transform.Find(path);
		if (child == null)
			throw new MissingAssetException($"{component.name} has no child {path}");
		return child.GetComponent<T>();
	}

	// The given reference if set, else the component T of the child at path.
	public static T EnsureComponent<T>(this Component component, T current, string path) where T : Component {
		return current != null ? current : component.GetComponentInChild<T>(path);
	}
}
