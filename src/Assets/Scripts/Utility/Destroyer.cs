using UnityEngine;

public static class Destroyer {
	// Takes the object out of the scene at once and destroys it.
	public static void Destroy(GameObject gameObject) {
		if (gameObject == null)
			return;
		gameObject.SetActive(false);
		gameObject.transform.SetParent(null);
		Object.Destroy(gameObject);
	}
}
