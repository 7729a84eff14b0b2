/*
 * Persistent singleton that owns the game's services. On Awake it destroys duplicate copies,
 * fetches references from its ControllerReferences component, creates the services under its child
 * transforms, sets the frame rate, and survives scene loads. Ten frames later the services
 * initialise; when they finish, the scene-loading action chosen by the tutorials service runs.
 * StopGame shuts down the running match in the canvas, map view, AI and services.
 */
using System;
using UnityEngine;
using UniRx;
using Rendania.AI;
using Rendania.View;
using Rendania.Services;
using Rendania.Controller;
using Rendania.ScriptableObjects;
using Rendania.MVC.View;
using Rendania;

public class MainController : MonoBehaviour, IController {
	public static IController Instance {
		get;
		set;
	}
	public ISettings Settings => refs.settings;
	public IServices Services { get; private set; }
	public ICameraManager CameraManager => refs.cameraManager;
	public ISoundsManager SoundsManager => refs.soundsManager;
	protected ControllerReferences refs;
	public IAssetsReferences AssetsReferences => refs.assetsReferences;
	/// <summary>
	/// Unlike the other members, sound clips come from the assets service rather than the
	/// references component.
	/// </summary>
	public ISoundReferences SoundReferences => Services.AssetsService.Sounds;
	public IMusicReferences MusicReferences => refs.musicRefrences;
	public ISceneLoader SceneLoader => refs.sceneLoader;
	public Camera MainCamera => refs.mainCamera;
	public GameScreen GameCanvas { get; set; }
	public MapView MapView => refs.mapView;

	public void Awake() {
		// A duplicate destroys itself and skips initialisation, so only the first instance builds
		// services.
		if (!EnforceSingleton()) {
			return;
		}

		InitReferences();
		InitServices();
		// InitApplication reads preferences through Services, so it must run after InitServices.
		InitApplication();
		DontDestroyOnLoad(gameObject);
	}

	private bool EnforceSingleton()
	{
		if (Instance != null && !Instance.Equals(this)) {
			Destroy(gameObject);
			return false;
		}
		Instance = this;
		return true;
	}

	private void InitReferences() {
		refs = GetComponent<ControllerReferences>();
	}

	private void InitApplication()
	{
		// Uses the saved frame rate preference, and falls back to the settings value when none is
		// saved.
		Application.targetFrameRate = Services.PrefsService.GetInt(Prefs.FrameRate, Settings.FrameRate);
	}

	private void InitServices() {
		Services = new Rendania.Services.Services();
		Services.CreateServices(
			this,
			transform.Find("Map/Dynamic/Units"),
			transform.Find("Map/Dynamic/Fields"),
			transform.Find("Map/Effects"));
		// Initialisation is deferred ten frames after the services are created. OnServicesReady is
		// passed as the completion callback.
		Services.RXService.TimerFrame(10).Subscribe(x => {
			Services.Init(OnServicesReady);
		});
	}
	
	private void OnServicesReady() {
		Log.Info("Loading completed");
		// GetSceneToLoad returns an action, and the trailing call invokes it at once.
		Services.TutorialsService.GetSceneToLoad()();
	}

	public virtual void StopGame() {
		GameCanvas.GameEnded();
		MapView.GameEnded();
		Services.AIService.StopExecution();
		Services.GameEnd();
	}

	public void ShowMenu() {
		StopGame();
		refs.sceneLoader.ShowMenu();
	}

	public void ShowGame() {
		refs.sceneLoader.ShowGame();
	}	
	
	private void OnDestroy()
	{
		// Clears the static instance only while it still points at this object, so a destroyed
		// duplicate leaves the live instance in place.
		if (Instance == (IController)this) Instance = null;
	}

    private void OnDisable()
    {
		// A duplicate destroyed in Awake never created services, so the null-conditional call
		// skips it.
		Services?.Destroy();
    }
}
