/*
 * Gives the game's behaviours protected shortcuts to the controller, its settings and references
 * and each of its services, all resolved through MainController.Instance at each access, so every
 * call reads the controller anew. On top sit helpers for texts, activation, child lookup that
 * throws on a miss, button listeners and a cooldown that disables buttons until an RX timer fires.
 * Unity's click, down and up callbacks land here and reach subclasses through virtual methods.
 */
using System;
using Rendania.ScriptableObjects;
using Rendania.Services;
using Rendania.View;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The game's MonoBehaviour: shortcuts to the controller and its services, and small view helpers.
public class HexMB : MonoBehaviour, IHexMB, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// Resolved through MainController.Instance on every access, nothing cached, so every shortcut
	/// below follows whatever controller is current.
	/// </summary>
	protected IController Controller => MainController.Instance;
	protected IServices Services => Controller.Services;
	protected ISettings Settings => Controller.Settings;

	protected IAssetsReferences AssetsReferences => Controller.AssetsReferences;
	protected ISoundsManager SoundsManager => Controller.SoundsManager;
	protected ISoundReferences SoundReferences => Controller.SoundReferences;
	protected IMusicReferences MusicReferences => Controller.MusicReferences;
	protected ICameraManager CameraManager => Controller.CameraManager;

	/// <summary>
	/// Each service is two lookups deep: the controller, then its Services.
	/// </summary>
	protected ITimeService TimeService => Services.TimeService;
	protected IRXService RXService => Services.RXService;
	protected ICognitoService CognitoService => Services.CognitoService;
	protected ISelectorService SelectorService => Services.SelectorService;
	protected IMapService MapService => Services.MapService;
	protected IMapModelService MapModelService => Services.MapModelService;
	protected IUnitsService UnitsService => Services.UnitsService;
	protected IUnitsPoolService UnitsPoolService => Services.UnitsPoolService;
	protected ICitiesService CitiesService => Services.CitiesService;
	protected IFactionService FactionService => Services.FactionService;
	protected ITurnService TurnService => Services.TurnService;
	protected IRacesService RacesService => Services.RacesService;
	protected IPowerUpsService PowerUpsService => Services.PowerUpsService;
	protected IPopupsService PopupsService => Services.PopupsService;
	protected IGamePlayService GamePlayService => Services.GamePlayService;
	protected IGamePlaySettingsService GamePlaySettingsService => Services.GamePlaySettingsService;
	protected IPlayerStateService PlayerStateService => Services.PlayerStateService;
	protected ITextsService TextsService => Services.TextsService;
	protected IEffectsPoolService EffectsPoolService => Services.EffectsPoolService;
	protected IEdgeGeneratorService EdgeGeneratorService => Services.EdgeGeneratorService;
	protected IToolTipsService ToolTipsService => Services.ToolTipsService;
	protected IGameStatsService GameStatsService => Services.GameStatsService;
	protected IRankingService RankingService => Services.RankingService;
	protected IPrefsService PrefsService => Services.PrefsService;
	protected ICampaignService CampaignService => Services.CampaignService;

	// True once Unity has destroyed this object (late callbacks check it).
	public bool Destroyed => this == null;

	// Hidden by subclasses that need their own Start (FastForwardButton).
	protected void Start() {
	}

	protected string GetText(string key) {
		return TextsService.GetText(key);
	}

	protected string GetText(string key, params string[] insertions) {
		return TextsService.GetText(key, insertions);
	}

	public void SetActive(bool active) {
		gameObject.SetActive(active);
	}

	/// <summary>
	/// transform.Find searches below this object and takes paths such as a/b; a miss throws with
	/// this object's name instead of returning null.
	/// </summary>
	public GameObject FindChild(string path) {
		var child = transform.Find(path);
		if (child == null)
			throw new MissingAssetException($"{name} has no child {path}");
		return child.gameObject;
	}

	// Adds a click listener; with sound the click also plays the button sound.
	protected void AddButtonEvent(Button button, UnityAction action, bool withSound = true) {
		// The sound listener is added before the action, so a click plays the sound first.
		if (withSound)
			button.onClick.AddListener(() => SoundsManager.PlayButtonSound());
		button.onClick.AddListener(action);
	}

	// Replaces every click listener of the button with this one.
	protected void RefreshButtonListner(Button button, UnityAction action) {
		// RemoveAllListeners drops only listeners added in code; ones set in the editor still run.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}

	// Makes the buttons not interactable for the given time.
	protected void CoolDownButtons(float time, params Button[] buttons) {
		// Re-enabled once the RX timer fires; the null check skips buttons destroyed in the
		// meantime.
		foreach (var button in buttons)
			button.interactable = false;
		RXService.Timer(time).Subscribe(_ => {
			foreach (var button in buttons)
				if (button != null)
					button.interactable = true;
		});
	}

	/// <summary>
	/// Forwards to the virtual OnPointerClicked, which subclasses override.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData) {
		OnPointerClicked(eventData);
	}

	public virtual void OnPointerClicked(PointerEventData eventData) {
	}

	/// <summary>
	/// Empty by default; because every HexMB implements the three pointer interfaces,
	/// Commands.Handlers treats any enabled HexMB as a pointer handler even when it overrides none
	/// of them.
	/// </summary>
	public virtual void OnPointerDown(PointerEventData eventData) {
	}

	public virtual void OnPointerUp(PointerEventData eventData) {
	}
}
