/*
 * Holds the references assigned in the inspector: settings, camera and sound managers, main
 * camera, scene loader, map view, music and asset collections. MainController reads this component
 * through GetComponent and exposes each field through its own properties.
 */
using Rendania.Controller;
using Rendania.ScriptableObjects;
using Rendania.View;
using UnityEngine;

namespace Rendania.Controller {
	public class ControllerReferences : MonoBehaviour {
		public Settings settings;
		public CameraManager cameraManager;
		public SoundsManager soundsManager;
		public Camera mainCamera;
		public SceneLoader sceneLoader;
		public MapView mapView;
		public MusicReferences musicRefrences;	
		public AssetsReferences assetsReferences;
	}
}
