// Around the game: tooltips, sound and music, the camera, texts, error reports, analytics, progress kept.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using I2.Loc;
using Rendania.Example;
using Rendania.Model;
using Rendania.Services;
using Rendania.View;
using ScriptableObjects.PowerUps;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

namespace Rendania.Tests {
	/// <summary>
	/// Every test builds its own GameRun, and the helpers read services through
	/// MainController.Instance, so they work only while that run is alive.
	/// </summary>
	public class AroundTests {
		static IServices Services => MainController.Instance.Services;

		// A quick game from the menu with Devana (owned from the start); the player takes Red's capital [1,1].
		static GameRun QuickGame() {
			// TutorialFinished marks the tutorial done, so the run opens the menu rather than the
			// first tutorial map.
			var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5", "click RandomButton", "click Devana", "click playButton", "wait 3", "click [1,1]", "wait 3");
			return game;
		}

		/// <summary>
		/// Runs single engine frames, at most frames of them, stopping at the first frame where
		/// condition holds; the final assert turns a condition that is never met into a failure
		/// instead of a hang.
		/// </summary>
		static void Until(Func<bool> condition, int frames = 600) {
			for (int i = 0; i < frames && !condition(); i++) Engine.Frame();
			Assert.True(condition());
		}

		// Saved progress whose stats cannot be read, so that restoring it throws; a start of the example is a new
		// process, where no log has been sent yet.
		static void BrokenSave(string data) {
			// Resets EGLogger's private static sent flag through reflection; being static, it
			// would otherwise carry one test's report over to the next test in the same process.
			typeof(EGLogger).GetField("sent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			Directory.CreateDirectory(Path.Combine(data, "CognitoSync"));
			File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"), "{\"stats\":\"{bad\"}");
		}

		/// <summary>
		/// Mirrors every file under from into to, keeping relative paths and creating subfolders;
		/// File.Copy without overwrite throws if a target file already exists.
		/// </summary>
		static void Copy(string from, string to) {
			foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
				var copy = Path.Combine(to, Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
		}

		// Every other faction loses its last capital.
		static void Win(Faction winner = Faction.Red) {
			// FactionLost is called for each of the four colours except winner; Neutral is never
			// in the list.
			foreach (var faction in new[] { Faction.Red, Faction.Green, Faction.Blue, Faction.Magenta }.Where(f => f != winner))
				Services.FactionService.FactionLost(faction);
		}

		/// <summary>
		/// Each power-up kind and four field types are held for 1.2 seconds and must show their
		/// translated tooltip, which is gone after release. The power button shows its text too. A
		/// click while its held tooltip is open leaves the charge at 1, and a click after release
		/// uses it.
		/// </summary>
		[Fact]
		public void HoldingAFieldOrThePowerButtonShowsItsToolTipTillLetGo() {
			using var game = QuickGame();
			var fields = Services.MapService.Map.fields;
			// Grass fields with X from 3 to 6; free[i] needs at least as many of them as there are
			// power-up kinds.
			var free = fields.Where(f => f.Type == FieldType.Grass && f.X > 2 && f.X < 7).ToList();
			// Select and Concat are lazy, so each power-up is spawned only when the foreach below
			// pulls its pair, just before its field is held.
			var held = Enum.GetValues<PowerUpType>().Select((kind, i) => {
				Services.PowerUpsService.SpawnPowerUp(kind, free[i]);
				return (field: free[i], term: "ToolTips/PowerUps/" + kind);
			}).Concat(new[] { FieldType.Water, FieldType.Mountain, FieldType.Town, FieldType.Capital }
				.Select(type => (field: fields.First(f => f.Type == type), term: "ToolTips/" + type)));
			foreach (var (field, term) in held) {
				Assert.Contains(LocalizationManager.GetTranslation(term), game.Do($"hold {field.GameObject.name} 1.2"));
				// No tooltip may remain once the hold command has let go.
				Assert.Null(Commands.Find("ToolTip(Clone)"));
			}

			Assert.Contains("Devana: new units in all your cities.", game.Do("hold powerButton 1.2"));
			Assert.Contains("countText  \"1\"", game.Do("show powerButton"));
			var trigger = game.Find<PowerButtonTrigger>("powerButton");
			// Pointer events are called directly with null, so the button stays pressed while time
			// runs and the commands below click it.
			trigger.OnPointerDown(null);
			Engine.Run(1.2f);
			Assert.NotNull(Commands.Find("GameScreen/ToolTips/ToolTip(Clone)"));
			// A click during the held press must not spend the charge.
			Assert.Contains("countText  \"1\"", game.Do("click powerButton", "show powerButton"));
			trigger.OnPointerUp(null);
			Assert.Contains("countText  \"0\"", game.Do("wait 0.1", "click powerButton", "show powerButton"));
		}

		[Fact]
		public void AShortHoldShowsNothingAndOpenLandShowsTheDefault() {
			using var game = QuickGame();
			var grass = Services.MapService.Map.fields.First(f => f.Type == FieldType.Grass && f.X > 2 && f.X < 7).GameObject.name;
			Assert.DoesNotContain("ToolTip", game.Do($"hold {grass} 0.5", "wait 1"));
			Assert.Null(Commands.Find("ToolTip(Clone)"));
			Assert.Contains("Open land", game.Do($"hold {grass} 1.2"));
		}

		/// <summary>
		/// Turning both toggles off in the settings popup mutes the menu's effects, keeps the menu
		/// music at volume 0, and writes both flags as 1 into prefs.json.
		/// </summary>
		[Fact]
		public void TheSettingsPopupSilencesSoundsAndMusicAndKeepsIt() {
			using var game = new GameRun(GameRun.TutorialFinished);
			Assert.Contains("musicSource  playing Audio/Music/Menu volume 0.6", game.Do("wait 5", "show soundsManager"));
			Assert.Matches("soundsManager .*playing Audio/Sfx/\\w+ volume 0.8", game.Do("click RandomButton", "show soundsManager"));
			game.Do("click backButton", "wait 1", "click SettingsButton", "click soundToggle", "click musicToggle", "click closeButton");
			var silent = game.Do("click RandomButton", "show soundsManager");
			Assert.DoesNotContain("Sfx", silent);
			// Music keeps playing at volume 0 rather than stopping; the newline keeps "0" from
			// also matching "0.6".
			Assert.Contains("Audio/Music/Menu volume 0" + Environment.NewLine, silent);
			Assert.Contains("\"SoundDisabled\":1,\"MusicDisabled\":1", File.ReadAllText(Path.Combine(game.Data, "prefs.json")));
		}

		[Fact]
		public void MusicFollowsTheMenuTheGameItsFightAndItsResult() {
			using var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5");
			var music = game.Find<AudioSource>("musicSource");
			var sun = game.Find<Light>("sun");
			// Keyed to the music's clock: near 0.04 s the sun is dark, and near 0.52 s it is lit
			// and Lightning1 plays.
			Until(() => music.time > 0.02f && music.time < 0.06f);
			Assert.Equal(0, sun.intensity);
			Until(() => music.time > 0.5f && music.time < 0.54f);
			Assert.True(sun.intensity > 0.8f);
			Assert.True(game.Find<ParticleSystem>("Lightning1").isPlaying);

			game.Do("click RandomButton", "click Devana", "click playButton", "wait 3", "click [1,1]", "wait 3");
			var playing = game.Do("show soundsManager");
			Assert.Contains("musicSource  playing Audio/Music/Light volume 0.6", playing);
			Assert.Contains("ambientSource  playing Audio/Music/Ambient volume 0.4", playing);
			var cities = Services.CitiesService.Cities;
			var red = Services.UnitsService.GetUnitAt(Services.MapService.Map.GetField(1, 1));
			// ToList snapshots the neutral towns first, because each takeover changes a city's
			// faction while the loop runs.
			foreach (var town in cities.Where(c => c.Faction == Faction.Neutral).Select(c => c.Field).ToList()) {
				Services.MapService.TakeoverField(red, town);
				var taken = cities.Count(c => c.Faction != Faction.Neutral);
				// Shift plays once the taken cities reach 30% of all cities. With 10 cities, 3
				// taken gives 3 >= 3.0 and Shift, while 2 taken gives Light.
				Assert.Equal(taken >= 0.3f * cities.Count ? "Audio/Music/Shift" : "Audio/Music/Light", music.clip.name);
			}
			Assert.Contains("musicSource  playing Audio/Music/Fight volume 0.6", game.Do("wait 1.5", "show soundsManager"));

			Win();
			// One second after the win no music plays; 1.5 seconds later the menu music is on.
			Assert.DoesNotContain("musicSource", game.Do("wait 1", "show soundsManager"));
			Assert.Contains("musicSource  playing Audio/Music/Menu", game.Do("wait 1.5", "show soundsManager"));
		}

		/// <summary>
		/// In hot-seat mode the camera starts zoomed out beyond 6 and settles at 5 once both
		/// capitals are chosen. It glides on after a drag until it stops, and an oversized drag is
		/// clamped at lowerBound. It then moves to Green's origin and back to where Red left it.
		/// </summary>
		[Fact]
		public void TheCameraZoomsDragsWithinTheMapAndMovesToThePlayersLastPosition() {
			using var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5", "click HotSeatButton", "click Devana", "click Player2", "click Devana", "click playButton", "wait 3");
			var camera = game.Find<Camera>("mainCamera");
			var holder = camera.transform.parent;
			var mover = game.Find<CameraMover>("Background");
			Assert.True(camera.orthographicSize > 6);
			game.Do("click [1,1]", "click [1,6]", "wait 3");
			Assert.Equal(5, camera.orthographicSize);

			var start = holder.position;
			game.Do("drag Background -100 -50");
			var dragged = holder.position;
			game.Do("wait 1");
			// After the drag ends the holder keeps moving along x in the direction the drag took
			// it.
			Assert.True(holder.position.x > dragged.x && dragged.x > start.x);
			game.Do("wait 5");
			var stopped = holder.position;
			game.Do("wait 1");
			Assert.Equal(stopped, holder.position);
			game.Do("drag Background 30000 20000", "wait 1");
			// Compared as a Vector2, so the holder's z plays no part.
			Assert.Equal(mover.lowerBound, (Vector2)holder.position);

			game.Do("click nextButton", "wait 3");
			// Equal to two decimal places, as set by the precision argument.
			Assert.Equal(Services.FactionService.GetOriginFor(Faction.Green).Postion.y, holder.position.y, 2);
			game.Do("click nextButton");
			// Allows up to 3000 frames for Green's turn to pass and the camera to return to Red's
			// last position, which the oversized drag left at lowerBound.
			Until(() => Services.TurnService.Current == Faction.Red && (Vector2)holder.position == mover.lowerBound, 3000);
		}

		[Fact]
		public void ShownTextsComeFromTheTerms() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var banner = game.Do("wait 5", "click HotSeatButton", "click Devana", "click Player2", "click Devana", "click playButton", "wait 3",
				"click [1,1]", "show infoBanner");
			Assert.Contains("\"Player 2, pick your capital\"", banner);
			game.Do("click [1,6]", "wait 3");
			Win();
			Assert.Contains("\"Red wins!\"", game.Do("wait 1", "show GameResultsPopup(Clone)"));
		}

		/// <summary>
		/// The broken save raises an error at start. A second error afterwards must not add another
		/// file, and the one report must hold the logged GET line and the JsonException.
		/// </summary>
		[Fact]
		public void AnErrorSendsTheCollectedLogOnceToTheLogsBucket() {
			using var game = new GameRun(BrokenSave);
			game.Do("wait 5");
			Debug.LogError("a second error");
			game.Do("wait 1");
			var report = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(game.Data, "rendania-logs"))));
			Assert.Contains("[INFO] GET: PlayerState.stats {bad", report);
			Assert.Contains("JsonException", report);
		}

		/// <summary>
		/// With both log flags turned off on the loaded ApplicationInfo during setup, neither the
		/// GET line nor the JsonException may appear, and no rendania-logs folder may be made.
		/// </summary>
		[Fact]
		public void WithLogsOffNothingIsPrintedOrSent() {
			using var game = new GameRun(data => {
				BrokenSave(data);
				var info = Resources.Load<ApplicationInfo>("Settings/ApplicationInfo");
				info.LogEnabled = info.ExternalLogEnabled = false;
			});
			game.Do("wait 5");
			Assert.DoesNotContain(game.Logs, line => line.Contains("GET:") || line.Contains("JsonException"));
			Assert.False(Directory.Exists(Path.Combine(game.Data, "rendania-logs")));
		}

		/// <summary>
		/// Without TutorialFinished the run opens the tutorial, and winning it sends the listed
		/// events in order, level_complete at index 5 carrying level 1 and 1 move. A quick game
		/// restarted from the menu then sends GameStopped with Source "Restart" between two
		/// GameStarts, before the win's results.
		/// </summary>
		[Fact]
		public void GamesStopsResultsAndTutorialLevelsReachAnalytics() {
			using (var tutorial = new GameRun()) {
				tutorial.Do("wait 5");
				Services.FactionService.FinishGame(Faction.Red);
				tutorial.Do("wait 1");
				var sent = AnalyticsEvent.Sent.Select(e => e.name).ToList();
				Assert.Equal(new[] { "tutorial_start", "GameStart", "level_start", "GameResult", "GameResult_Devana", "level_complete", "tutorial_step" }, sent);
				Assert.Equal(1, AnalyticsEvent.Sent[5].data["level_index"]);
				Assert.Equal(1, AnalyticsEvent.Sent[5].data["Moves"]);
			}
			// The asserts below index Sent from 0, so they need it to hold only this run's events.
			using var game = QuickGame();
			game.Do("click gameMenuButton", "click restartButton", "wait 3", "click [1,6]", "wait 3");
			Win(Faction.Green);
			var events = AnalyticsEvent.Sent;
			Assert.Equal(new[] { "GameStart", "GameStopped", "GameStart", "GameResult", "GameResult_Devana" }, events.Select(e => e.name));
			Assert.Equal(Race.Devana, events[0].data["Race"]);
			Assert.Equal("Restart", events[1].data["Source"]);
			Assert.Equal(Faction.Green, events[2].data["Faction"]);
			Assert.Equal("Win", events[3].data["Result"]);
		}

		/// <summary>
		/// Settings, a win, a nick, a ranked best and a finished campaign map written in one run
		/// must all be read back by a second run started on a copy of its data folder.
		/// </summary>
		[Fact]
		public void ProgressSurvivesARestart() {
			using var first = new GameRun(GameRun.TutorialFinished);
			first.Do("wait 5", "click SettingsButton", "click musicToggle", "click closeButton");
			var state = Services.PlayerStateService;
			var ranked = MainController.Instance.Settings.RankedSeason[0].maps[0].Hash;
			var campaign = MainController.Instance.Settings.CampaignChapters[1].maps[0].Hash;
			state.GameFinished(true, 3);
			state.SetNewNick("Mieszko");
			state.ReplaceRankedScore(new RankedScoreState { mapHash = ranked, score = 7 }, null);
			state.MapFinished(campaign);

			// The second run's data folder is filled with the first run's files before it starts;
			// the first run is still open here.
			using var second = new GameRun(data => Copy(first.Data, data));
			Assert.Contains("Audio/Music/Menu volume 0" + Environment.NewLine, second.Do("wait 5", "show soundsManager"));
			Assert.Contains("[toggle off]", second.Do("click SettingsButton", "show musicToggle"));
			// GameFinished(true, 3) counts one win, so Nyja, needing 2, shows 1/2.
			Assert.Contains("Win 2 games to unlock (1/2)", second.Do("click closeButton", "click RandomButton", "click Nyja", "show playButton"));
			state = Services.PlayerStateService;
			Assert.Equal(new[] { Race.Devana, Race.Svarog, Race.Veles }, state.GetOwnedRaces());
			Assert.Equal("Mieszko", state.GetNick());
			Assert.Equal(7, state.GetPersonalBestFor(ranked).score);
			Assert.Contains(campaign, state.GetFinishedMaps());
		}
	}
}
