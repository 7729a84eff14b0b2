// Plays the Unity editor's part: the game's prefabs and its three scenes, made of the game's own components and
// wired as the editor would; then Unity's part at start: play mode and scene 0.
using System;
using System.Linq;
using System.Reflection;
using Rendania.Controller;
using Rendania.ScriptableObjects;
using Rendania.View;
using Rendania.View.Popups;
using Rendania.View.Screens;
using Rendania.View.Screens.RankedScreen;
using ScriptableObjects.PowerUps;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Z.EditorExt;
using static Rendania.Example.Build;

namespace Rendania.Example {
	/// <summary>
	/// Builds in code the prefabs and scenes the Unity editor would hold; Setup must run once
	/// before any scene is loaded, since it registers the scene builders and fills the static
	/// fields they read.
	/// </summary>
	public static class Game {
		/// <summary>
		/// Made once in Setup and not registered as resources; MenuScene and GameScene hand them to
		/// their screens as prefabs, so they stay null until Setup has run.
		/// </summary>
		static CampaignSlot campaignSlot;
		static CampaignChapter campaignChapter;
		static GoalSlot goalSlot;

		/// <summary>Setup, play mode, scene 0 (the loader) and a first frame: the game as it opens.</summary>
		public static void Start() {
			// Setup comes first because the loading scene's builder is registered there; without
			// it the load below has no scene to build.
			Setup();
			Engine.Play();
			// The load is asynchronous, so the scene only appears once a frame passes, which the
			// Engine.Frame call after it gives.
			SceneManager.LoadSceneAsync(SceneLoader.Loading);
			Engine.Frame();
		}

		/// <summary>Registers the prefabs (made now, before play: assets) and the three scenes.</summary>
		public static void Setup() {
			// Made with no parent, so the tooltip prefab is a root object of its own.
			Resources.Register("Prefabs/ToolTip", Child<ToolTip>(null, "ToolTip").gameObject);
			// The key comes from Field's PrefabAttribute rather than a literal string.
			Resources.Register(PrefabAttribute.PrefabPath<Field>(), FieldPrefab());
			// Neutral plus the four playable races, each keyed by its name, e.g. Race.Svarog under
			// Prefabs/Units/Svarog.
			foreach (var race in new[] { Race.Neutral, Race.Svarog, Race.Devana, Race.Nyja, Race.Veles })
				Resources.Register("Prefabs/Units/" + race, UnitPrefab(race));
			// Every EffectType value gets a prefab, so a new enum value is covered without
			// touching this loop.
			foreach (EffectType type in Enum.GetValues(typeof(EffectType)))
				Resources.Register("Prefabs/Effects/" + type, EffectPrefab(type));
			foreach (PowerUpType type in Enum.GetValues(typeof(PowerUpType)))
				Resources.Register("Prefabs/PowerUps/" + type, Sprite(null, "PowerUp" + type, "PowerUps/" + type).gameObject);
			Resources.Register("Prefabs/Elements/Ruins", Sprite(null, "Ruins", "Elements/Ruins").gameObject);
			// Every Popup type in Popup's assembly that carries a PrefabAttribute gets a prefab at
			// that attribute's path; types without one are skipped.
			foreach (var type in typeof(Popup).Assembly.GetTypes().Where(t => typeof(Popup).IsAssignableFrom(t)))
				if (type.GetCustomAttribute<PrefabAttribute>() is PrefabAttribute prefab)
					Resources.Register(prefab.Path, Popup(type));
			Resources.Register(PrefabAttribute.PrefabPath<PickScreen>(), PickScreen());
			campaignSlot = Child<CampaignSlot>(null, "CampaignSlot");
			campaignChapter = Child<CampaignChapter>(null, "CampaignChapter");
			goalSlot = Child<GoalSlot>(null, "GoalSlot");

			// Built once; the loading scene's builder below closes over it, so every load of that
			// scene gets this same controller prefab.
			var controller = ControllerPrefab();
			SceneManager.Register(SceneLoader.Loading, () =>
				Child<ControllerLoader>(null, "ControllerLoader", l => l.controllerPrefab = controller));
			// Scene builders run on load, not here, so MenuScene and GameScene see the state at
			// load time, including the controller's settings.
			SceneManager.Register(SceneLoader.Menu, MenuScene);
			SceneManager.Register(SceneLoader.Game, GameScene);
		}

		/// <summary>
		/// Read through MainController.Instance on each use, so it needs a MainController to exist,
		/// as when MenuScene builds the ranked screen.
		/// </summary>
		static ISettings Settings => MainController.Instance.Settings;

		/// <summary>
		/// A SpriteRenderer child whose sprite is loaded by resource path; active false gives the
		/// hidden highlights of fields and units.
		/// </summary>
		static SpriteRenderer Sprite(Transform parent, string name, string sprite, bool active = true) {
			var renderer = Child<SpriteRenderer>(parent, name, r => r.sprite = Resources.Load<Sprite>(sprite));
			renderer.gameObject.SetActive(active);
			return renderer;
		}

		/// <summary>
		/// Throws MissingAssetException naming the path when the load gives null, so a missing
		/// tooltip or reference asset stops Setup instead of failing later.
		/// </summary>
		static T Asset<T>(string path) where T : UnityEngine.Object =>
			Resources.Load<T>(path) ?? throw new MissingAssetException("No asset " + path);

		// A map field: its sprite, name, borders and highlight; clicks reach it through its collider.
		static GameObject FieldPrefab() {
			var go = Node("Field");
			// The collider and InputDistributor live on a child, so clicks arrive through that
			// child; ClickableField gets the same polygon.
			var collider = Node("Collider", go.transform);
			var polygon = collider.AddComponent<PolygonCollider2D>();
			collider.AddComponent<InputDistributor>();
			var field = Add<Field>(go, f => f.Set("cache", go.AddComponent<ComponentCache>()));
			field.TextMesh.gameObject.SetActive(false);
			field.upgradeIcon.gameObject.SetActive(false);
			Add<ClickableField>(go, c => c.Set("polygonCollider", polygon));
			var border = Add<FieldBorder>(go, b => b.Faction = Faction.Neutral);
			// All six border sides share one sprite and start hidden.
			foreach (var side in new[] { border.up, border.upRight, border.downRight, border.down, border.downLeft, border.upLeft }) {
				side.sprite = Resources.Load<Sprite>("Map/Border");
				side.gameObject.SetActive(false);
			}
			// Each ToolTipInfo comes through Asset, so any one missing stops Setup with an
			// exception.
			Add<FieldToolTipTrigger>(go, t => {
				t.defaultSettings = Asset<ToolTipInfo>("ToolTips/Field");
				t.water = Asset<ToolTipInfo>("ToolTips/Water");
				t.blocker = Asset<ToolTipInfo>("ToolTips/Mountain");
				t.town = Asset<ToolTipInfo>("ToolTips/Town");
				t.capital = Asset<ToolTipInfo>("ToolTips/Capital");
				t.unitsPowerUp = Asset<ToolTipInfo>("ToolTips/PowerUps/Units");
				t.moralePowerUp = Asset<ToolTipInfo>("ToolTips/PowerUps/Morale");
				t.cityGrowthPowerUp = Asset<ToolTipInfo>("ToolTips/PowerUps/CityGrowth");
				t.racePowerPowerUp = Asset<ToolTipInfo>("ToolTips/PowerUps/Power");
			});
			Sprite(go.transform, "Highlight", "Map/Highlight", false);
			return go;
		}

		// A unit of a race: its sprite, flag and counters.
		static GameObject UnitPrefab(Race race) {
			// Named by race, e.g. SvarogUnit; unlike a field, the unit's collider sits on its
			// root.
			var go = Node(race + "Unit");
			var polygon = go.AddComponent<PolygonCollider2D>();
			Add<Unit>(go, u => u.spriteRenderer = Sprite(go.transform, "sprite", "Units/" + race));
			Add<ClickableUnit>(go, c => c.Set("polygonCollider", polygon));
			Add<FactionMember>(go);
			Add<MoveAble>(go);
			Add<UnitAnimator>(go);
			Sprite(go.transform, "Highlight", "Map/Highlight", false);
			return go;
		}

		static GameObject EffectPrefab(EffectType type) {
			var go = Node(type + "Effect");
			Add<VisualEffect>(go, e => {
				e.Set("type", type);
				// CityUpgrade effects get time 0, every other type 1.
				e.time = type == EffectType.CityUpgrade ? 0 : 1;
				e.content = Sprite(go.transform, "Content", "Effects/" + type).transform;
			});
			return go;
		}

		static GameObject Popup(Type type) {
			var go = Node(type.Name);
			// The Canvas on the popup root makes Commands.Covered stop at it when walking up from
			// any popup child, so the input blocker is never checked for popup clicks.
			go.AddComponent<Canvas>();
			Fill(go.AddComponent(type));
			// Only GameResultsPopup is rewired: the ranked manager's own close button object is
			// destroyed and its closeButton becomes a RectTransform on the popup's closeButton
			// object, the score slots go under scoresPanel, the nick picker is hidden and the
			// next-map text moves under its button.
			if (go.GetComponent<GameResultsPopup>() is GameResultsPopup results) {
				UnityEngine.Object.Destroy(results.rankedManager.closeButton.gameObject);
				results.rankedManager.closeButton = results.closeButton.gameObject.AddComponent<RectTransform>();
				foreach (var slot in new[] { results.rankedManager.currentScore, results.rankedManager.personalBestScore })
					slot.transform.SetParent(results.rankedManager.scoresPanel, false);
				results.rankedManager.nickPicker.SetActive(false);
				results.campaignManager.nextMapText.transform.SetParent(results.campaignManager.nextMapButton.transform, false);
			}
			return go;
		}

		static GameObject PickScreen() {
			var go = Node("PickScreen");
			Add<PickScreen>(go, p => {
				p.playButton = Child<PlayButton>(go.transform, "playButton", b => {
					b.raceTextContainer = Node("raceTextContainer", b.transform);
					b.raceText = Child<TMPro.TextMeshProUGUI>(b.raceTextContainer.transform, "raceText");
				});
				// Race buttons cover the four playable races, not Neutral.
				p.racePicker = Child<RacePicker>(go.transform, "racePicker", r => r.RaceButtons =
					new[] { Race.Svarog, Race.Devana, Race.Nyja, Race.Veles }
						.Select(race => Child<RaceButton>(r.transform, race.ToString(), b => b.race = race)).ToList());
				p.difficultyPicker = Child<DifficultyPicker>(go.transform, "difficultyPicker", d => d.buttons =
					new[] { Difficulty.Easy, Difficulty.Medium, Difficulty.Hard }
						.Select(level => Child<DifficultyButton>(d.transform, level.ToString(), b => b.difficulty = level)).ToList());
				p.middlePannelHotSeat = Child<MiddlePannelHotSeat>(go.transform, "middlePannelHotSeat", m => {
					// Enumerable.Range(2, 3) gives player-count slots 2, 3 and 4, named Players2
					// to Players4, beside four player slots Player1 to Player4.
					m.numberPicker = Child<PlayersNumberPicker>(m.transform, "numberPicker", n => n.slots =
						Enumerable.Range(2, 3).Select(i => Child<PlayersNumberSlot>(n.transform, "Players" + i, s => s.number = i)).ToList());
					m.slots = Enumerable.Range(1, 4).Select(i => Child<PlayerSlot>(m.transform, "Player" + i)).ToList();
				});
			});
			return go;
		}

		// The controller: MainController with its references and settings, the map, the camera, sound and the scene loader.
		static GameObject ControllerPrefab() {
			var go = Node("Controller");
			var settings = go.AddComponent<Settings>();
			ResourcesPopulate.Populate(settings, "Settings");
			// Map holds Dynamic, with Fields and Units, and Effects; Fields is what MapResizer
			// gets as fieldsParent.
			var map = Node("Map", go.transform);
			var dynamic = Node("Dynamic", map.transform);
			var fields = Node("Fields", dynamic.transform);
			Node("Units", dynamic.transform);
			Node("Effects", map.transform);

			var cameraManager = Node("cameraManager", go.transform).AddComponent<CameraManager>();
			// Tagged MainCamera, the tag Unity's Camera.main looks for.
			var camera = Child<Camera>(cameraManager.transform, "mainCamera", c => c.tag = "MainCamera");
			var background = Node("Background", map.transform);
			var backgroundSprite = Add<SpriteRenderer>(background, s => s.sprite = Resources.Load<Sprite>("Map/Background"));
			// The mover sits on the background object, with the camera, its holder and the
			// background sprite as the map.
			var mover = Add<CameraMover>(background, m => { m.mainCamera = camera; m.cameraHolder = cameraManager.transform; m.map = backgroundSprite; });
			Add<MapResizer>(background, r => {
				r.mapParent = map.transform;
				r.fieldsParent = fields.transform;
				r.edges = Child<MapEdgesAdjuster>(background.transform, "edges", e => e.mapRenderer = backgroundSprite);
			});
			Add<CameraManager>(cameraManager.gameObject, m => {
				m.mover = mover;
				m.zoom = Child<CameraZoom>(m.transform, "zoom", z => { z.mainCamera = camera; z.mover = mover; });
			});

			var loader = Child<SceneLoader>(go.transform, "sceneLoader", l => l.mapParent = map);
			Child<LoadingTip>(loader.sceneLoaderCanvas.transform, "LoadingTip");

			Add<ControllerReferences>(go, r => {
				r.settings = settings;
				r.cameraManager = cameraManager;
				r.mainCamera = camera;
				r.sceneLoader = loader;
				r.mapView = Child<MapView>(map.transform, "mapView");
				r.mapView.arrow.container.SetActive(false);
				r.musicRefrences = Asset<MusicReferences>("Settings/MusicReferences");
				r.assetsReferences = Child<AssetsReferences>(go.transform, "assetsReferences",
					a => a.graphicReferences = Asset<GraphicReferences>("Settings/GraphicReferences"));
			});
			// MainController is added last, after the settings are populated and
			// ControllerReferences is filled.
			go.AddComponent<MainController>();
			return go;
		}

		// Scene 1: the menu and its screens, one shown at a time by the ScreensManager.
		static void MenuScene() {
			var canvas = Child<Canvas>(null, "MenuCanvas");
			Child<ScreensManager>(canvas.transform, "ScreensManager", m => {
				m.rankedScreen = Child<RankedScreen>(m.transform, "rankedScreen", r => {
					// One SeasonButton per ranked season, Season1 onward.
					r.seasonButtons = Settings.RankedSeason.Select((_, i) => Child<SeasonButton>(r.transform, "Season" + (i + 1))).ToArray();
					// The slot count is the largest map count of any season: seasons with 3 and 5
					// maps give Map1 to Map5; with no seasons Max throws.
					r.slots = Enumerable.Range(1, Settings.RankedSeason.Max(s => s.maps.Count))
						.Select(i => Child<RankedMapSlot>(r.transform, "Map" + i)).ToArray();
					foreach (var slot in r.slots)
						slot.raceLocked.text = I2.Loc.LocalizationManager.GetTranslation(I2.Loc.ScriptTerms.ScreensRanked.RaceLocked);
				});
				var ranking = m.rankedScreen.ranking;
				// Ten ranking rows, Rank1 to Rank10, under a ranking that is created hidden.
				ranking.slots = Enumerable.Range(1, 10).Select(i => Child<RankingSlot>(ranking.transform, "Rank" + i)).ToArray();
				ranking.SetActive(false);
				m.campaignScreen = Child<CampaignScreen>(m.transform, "campaignScreen", c => {
					c.slotsPrefab = campaignSlot;
					c.chaptersPrefab = campaignChapter;
				});
				// Both screens start hidden.
				m.rankedScreen.SetActive(false);
				m.campaignScreen.SetActive(false);
			});
			// BlankArt fills every still-empty Sprite field of MenuGraphicReferences.
			Child<MenuGraphicReferences>(null, "MenuGraphicReferences", BlankArt);
			// Times into the menu track (its placeholder lasts a second): the sun rises, shines and hides, then the lightning.
			Child<MenuEffectsManager>(null, "MenuEffects", e => {
				(e.sunStartTime, e.sunRisingTime, e.sunPeakTime, e.sunHidingTime, e.lightningTime) = (0.1f, 0.2f, 0.3f, 0.2f, 0.9f);
				e.lightnings = new[] { Child<ParticleSystem>(e.transform, "Lightning1"), Child<ParticleSystem>(e.transform, "Lightning2") };
			});
			Child<CanvasSpaceToolTipsParent>(canvas.transform, "ToolTips");
		}

		// Scene 2: the game's screen over the map (the map itself is the controller's).
		static void GameScene() {
			var screen = Child<GameScreen>(null, "GameScreen", s => {
				// The power button's button is a HexButton on the power button's own object;
				// PowerButtonTrigger below casts it back to HexButton.
				s.powerButton = Child<RacesPowerButton>(s.transform, "powerButton", b => b.button = b.gameObject.AddComponent<HexButton>());
				s.goalsPopup = Child<GoalsPopup>(s.transform, "goalsPopup", g => g.slotPrefab = goalSlot);
				// Five faction elements, Neutral included, each named after its faction.
				s.factionsBar = Child<FactionsBar>(s.transform, "factionsBar", b => b.elements =
					new[] { Faction.Red, Faction.Green, Faction.Blue, Faction.Magenta, Faction.Neutral }
						.Select(f => Child<FactionElement>(b.transform, f.ToString(), e => e.faction = f)).ToList());
			});
			var fill = screen.powerButton.progressBar.fill;
			// The fill object gets its Image only here, with a sprite from Art.
			fill.gameObject.AddComponent<Image>().sprite = Art(screen.powerButton.progressBar, "fill");
			foreach (var hidden in new HexMB[] { screen.directoryPopup, screen.goalsPopup })
				hidden.SetActive(false);
			// The blocker starts inactive; Commands.Covered reports map objects covered while any
			// input blocker's blocker is active.
			screen.inputBlocker.blocker.SetActive(false);
			screen.uiArrow.container.SetActive(false);
			Child<FastForwardButton>(screen.transform, "fastForwardButton");
			Child<YourTurnBanner>(screen.transform, "yourTurnBanner");
			Add<PowerButtonTrigger>(screen.powerButton.gameObject, t => {
				t.toBlock = new[] { (HexButton)screen.powerButton.button };
				t.defaultSettings = Asset<ToolTipInfo>("ToolTips/Power");
				t.svarog = Asset<ToolTipInfo>("ToolTips/Powers/Svarog");
				t.devana = Asset<ToolTipInfo>("ToolTips/Powers/Devana");
				t.nyja = Asset<ToolTipInfo>("ToolTips/Powers/Nyja");
				t.veles = Asset<ToolTipInfo>("ToolTips/Powers/Veles");
			});
			Child<CanvasSpaceToolTipsParent>(screen.transform, "ToolTips");
		}

		/// <summary>Blank art named Type/field for each empty Sprite field (art the editor would have set).</summary>
		static void BlankArt(Component c) {
			// Each Sprite field still null gets the resource at TypeName/fieldName, e.g. a field
			// icon on MenuGraphicReferences loads MenuGraphicReferences/icon; fields already set
			// stay as they are.
			foreach (var f in Fields(c.GetType()).Where(f => f.FieldType == typeof(Sprite) && f.GetValue(c) == null))
				f.SetValue(c, Resources.Load<Sprite>(c.GetType().Name + "/" + f.Name));
		}
	}
}
