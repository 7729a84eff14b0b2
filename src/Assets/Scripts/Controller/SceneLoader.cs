/*
 * Switches between the menu and game scenes by build index, using coroutines. Each coroutine shows
 * the loading canvas, loads the scene asynchronously, notifies the services of the scene change,
 * toggles the map object, unloads unused assets, and hides the canvas after a short wait. Loading
 * the game also generates the map once the map object is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Rendania.Controller {
	public class SceneLoader : HexMB, ISceneLoader {

		/// <summary>
		/// Build indices of the scenes in the build settings.
		/// </summary>
		public const int Loading = 0;
		public const int Menu = 1;
		public const int Game = 2;
		public Canvas sceneLoaderCanvas;
		public GameObject mapParent;

		public void ShowMenu() {
			StartCoroutine(LoadMenu());
		}

		private IEnumerator LoadMenu() {
			SetLoadingCanvas(true);
			// The waits use real time, so they still elapse when the time scale is zero.
			yield return new WaitForSecondsRealtime(0.1f);
			yield return SceneManager.LoadSceneAsync(Menu);
			
			Controller.Services.SceneChange();

			mapParent.SetActive(false);
			Resources.UnloadUnusedAssets();
			yield return new WaitForSecondsRealtime(0.2f);
			SetLoadingCanvas(false);
		}

		public void ShowGame() {
			StartCoroutine(LoadGame());
		}

		private IEnumerator LoadGame() {
			SetLoadingCanvas(true);
			yield return new WaitForSecondsRealtime(0.1f);
			yield return SceneManager.LoadSceneAsync(Game);
			
			Controller.Services.SceneChange();

			mapParent.SetActive(true);
			// The map is generated only after the services are notified and the map parent is
			// active.
			MapService.GenerateMap();
			Resources.UnloadUnusedAssets();
			yield return new WaitForSecondsRealtime(0.2f);
			sceneLoaderCanvas.gameObject.SetActive(false);
		}

		private void SetLoadingCanvas(bool active) {
			sceneLoaderCanvas.gameObject.SetActive(active);
		}
	}
}
