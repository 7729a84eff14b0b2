/*
 * Spawns the controller prefab on Awake, but only when no MainController instance exists yet.
 */
using UnityEngine;

namespace Rendania {
	public class ControllerLoader : MonoBehaviour {
		public GameObject controllerPrefab;

		public void Awake() {
			if (MainController.Instance == null) {
				Instantiate(controllerPrefab);
			}
		}
	}
}
