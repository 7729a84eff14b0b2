/*
 * Gathers in one interface the settings, services, audio and asset references, camera manager,
 * scene loader, main camera, game canvas and map view, plus calls to stop the game and to show the
 * menu or the game.
 */
using Rendania.Controller;
using Rendania.ScriptableObjects;
using Rendania.Services;
using Rendania.View;
using UnityEngine;

public interface IController {
	ISettings Settings { get; }
	IServices Services { get; }
	ICameraManager CameraManager { get; }
	ISoundsManager SoundsManager { get; }
	IAssetsReferences AssetsReferences { get; }
	ISoundReferences SoundReferences { get; }
	IMusicReferences MusicReferences { get; }
	ISceneLoader SceneLoader { get; }
	Camera MainCamera { get; }
	GameScreen GameCanvas { get; set; }
	MapView MapView { get; }

	void StopGame();
	void ShowMenu();
	void ShowGame();
}
