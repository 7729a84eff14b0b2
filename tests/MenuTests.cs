/*
 * Drives the menu through typed commands and checks both the printed screen dumps and the service
 * state behind them. Each test makes a fresh GameRun with saved progress written into its data
 * folder before the start, then clicks from the menu to the pick screens or into a random-map
 * game. The helpers read the MainController instance, so they only work while a GameRun is alive.
 * The checks after each Do rely on the earlier waits having let the screens settle.
 */
using System.IO;
using System.Linq;
using Rendania.Services;
using UnityEngine;
using Xunit;

namespace Rendania.Tests {
	// The menu, the pick screens and the start of a game on a random map, from the example.
	public class MenuTests {
		/// <summary>
		/// Evaluated again on every use, so it follows whichever game the current test started.
		/// </summary>
		static IServices S => MainController.Instance.Services;
		/// <summary>
		/// Joins the type of each field in map order into one string, a fingerprint used to tell
		/// whether two generated maps are equal or different.
		/// </summary>
		static string Types() => string.Join(",", S.MapService.Map.fields.Select(f => f.Type));
		/// <summary>
		/// Reads the label shown by a field's Field component; the naming test matches it against
		/// the settings' name lists.
		/// </summary>
		static string Name(IField field) => field.GameObject.GetComponent<Field>().TextMesh.text;

		// Saved progress: the tutorial finished and every race owned.
		static void AllRaces(string data) {
			// Called first for the CognitoSync folder it creates; the write below then replaces
			// its file with one that also lists races 1 to 4.
			GameRun.TutorialFinished(data);
			File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"),
				"{\"finishedMaps\":\"{\\\"list\\\":[\\\"tutorial-1\\\",\\\"tutorial-2\\\"]}\",\"races\":\"{\\\"list\\\":[1,2,3,4]}\"}");
		}

		[Fact]
		public void MenuButtonsOpenTheirScreensAndBackReturnsToTheMenu() {
			using var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5");
			// Each menu button is paired with the screen it should open. After each one,
			// backButton must bring the menu back, shown by RandomButton, before the next pair
			// runs.
			foreach (var (button, screen) in new[] { ("RankedButton", "rankedScreen"), ("CampaignButton", "campaignScreen"),
				("RandomButton", "middlePannelSingle"), ("HotSeatButton", "middlePannelHotSeat") }) {
				var shown = game.Do("click " + button, "show ScreensManager");
				Assert.Contains(screen, shown);
				Assert.DoesNotContain("menuScreen", shown);
				// Only the hot-seat button switches the settings to multiplayer; the other three
				// must leave it off.
				Assert.Equal(button == "HotSeatButton", S.GamePlaySettingsService.MultiPlayer);
				Assert.Contains("RandomButton", game.Do("click backButton", "show ScreensManager"));
			}
			// Settings opens a popup rather than a screen, recognised by its sound toggle.
			Assert.Contains("soundToggle", game.Do("click SettingsButton", "show MenuPopup(Clone)"));
		}

		[Fact]
		public void SinglePickShowsTheRaceKeepsTheLastPickAndPlayStartsWithItsSettings() {
			using var game = new GameRun(GameRun.TutorialFinished);
			// With only the tutorial finished, Svarog is not owned: picking it shows its art, but
			// play stays locked behind the unlock text.
			var locked = game.Do("wait 5", "click RandomButton", "click Svarog", "show PickScreen(Clone)");
			Assert.Contains("playButton  [button, not interactable]", locked);
			Assert.Contains("raceText  \"Play 1 game to unlock (0/1)\"", locked);
			Assert.Contains("Avatar  sprite Art/UI/Powers/Svarog", locked);

			// Going back and reopening the single pick keeps Devana picked with its description;
			// an owned race removes the unlock text and enables play.
			var picked = game.Do("click Devana", "click backButton", "click RandomButton", "show PickScreen(Clone)");
			Assert.Contains("Devana  [button]  animator Picked", picked);
			Assert.Contains("Desc  \"Devana, goddess of the hunt.", picked);
			Assert.Contains("playButton  [button]", picked);
			Assert.DoesNotContain("raceText", picked);

			var difficulty = game.Do("click Hard", "click hardcoreButton", "show difficultyPicker");
			Assert.Contains("Hard  [button]  animator Picked", difficulty);
			Assert.Contains("hardcoreButton  [button]  animator Picked", difficulty);
			// The hardcore choice also reaches the play button's animator as a bool.
			Assert.True(game.Find<Animator>("playButton").GetBool("Hardcore"));

			// Play opens the capital pick. By then the settings already hold the difficulty, one
			// human player and Devana in slot 0.
			Assert.Contains("\"Pick your capital\"", game.Do("click playButton", "wait 3", "show infoBanner"));
			Assert.Equal(Difficulty.Hard, S.GamePlaySettingsService.Difficulty);
			Assert.Equal((1, Race.Devana), (S.GamePlaySettingsService.HumanPlayers, S.GamePlaySettingsService.GetRaceFor(0)));
		}

		[Fact]
		public void HotSeatPlayWaitsForAnOwnedRaceInEveryActiveSlot() {
			using var game = new GameRun(GameRun.TutorialFinished);
			// In hot seat a single pick is not enough to enable play, while the same pick in
			// single play is.
			Assert.Contains("playButton  [button, not interactable]", game.Do("wait 5", "click HotSeatButton", "click Devana", "show playButton"));
			Assert.Contains("playButton  [button]", game.Do("click backButton", "click RandomButton", "show playButton"));

			// Three slots with Player2 selected still block play; selecting Player3 as well
			// enables it.
			game.Do("click backButton", "click HotSeatButton", "click Players3", "click Player2");
			Assert.Contains("[button, not interactable]", game.Do("show playButton"));
			Assert.Contains("playButton  [button]", game.Do("click Player3", "show playButton"));

			// Back on two slots with Player2 selected, the unowned Nyja shows on that slot's icon
			// with its win-based unlock text, and play stays disabled.
			var unowned = game.Do("click Players2", "click Nyja", "show PickScreen(Clone)");
			Assert.Contains("Player2  [button]  animator Picked\n      icon  sprite MenuGraphicReferences/NyjaIcon", unowned);
			Assert.Contains("raceText  \"Win 2 games to unlock (0/2)\"", unowned);
			Assert.Contains("[button, not interactable]", game.Do("show playButton"));

			// Replacing Nyja with Devana lets the game start with two humans, Devana in slot 1.
			game.Do("click Devana", "click playButton", "wait 3");
			Assert.Equal(2, S.GamePlaySettingsService.HumanPlayers);
			Assert.Equal(Race.Devana, S.GamePlaySettingsService.GetRaceFor(1));
		}

		[Fact]
		public void ARandomMapGameStartsWhenEachPlayerHasPickedACapital() {
			using var game = new GameRun(AllRaces);
			// With every race owned, two hot-seat players pick Nyja and Veles, and the banner asks
			// each player in turn for a capital.
			var first = game.Do("wait 5", "click HotSeatButton", "click Nyja", "click Player2", "click Veles", "click playButton", "wait 3", "show infoBanner");
			Assert.Contains("\"Player 1, pick your capital\"", first);
			// The map generator logs the seed it used, which must be the seed the map service
			// holds.
			Assert.Contains("GENERATING MAP " + S.MapService.MapSeed, string.Join("\n", game.Logs));
			// Player 1 takes [1,6] and player 2 takes [8,1], which makes them Green and Blue in
			// the checks below.
			Assert.Contains("\"Player 2, pick your capital\"", game.Do("click [1,6]", "show infoBanner"));

			var screen = game.Do("click [8,1]", "wait 2", "show GameScreen");
			Assert.Equal((Race.Nyja, Race.Veles), (S.RacesService.GetRace(Faction.Green), S.RacesService.GetRace(Faction.Blue)));
			// The two factions left to the computer get a race anywhere in the enum range from
			// Svarog to Veles.
			Assert.All(new[] { Faction.Red, Faction.Magenta }, f => Assert.InRange(S.RacesService.GetRace(f), Race.Svarog, Race.Veles));
			Assert.Contains("Green\n      icon  sprite Art/UI/Flags/Green\n      powerIcon  sprite Art/UI/Powers/Nyja", screen);
			Assert.Contains("powerIcon  sprite Art/UI/Powers/" + S.RacesService.GetRace(Faction.Red), screen);
			Assert.Contains("turnsCounter  \"1\"", screen);
			Assert.Contains("infoBanner  animator Hide", screen);
			// Once the game runs, the random-map button is gone from the game screen.
			Assert.DoesNotContain("randomButton", screen);
		}

		[Fact]
		public void TheRandomButtonMakesAnotherMapBeforeTheGameStarts() {
			using var game = new GameRun(GameRun.TutorialFinished);
			// Before a capital is picked, the game screen offers randomButton.
			Assert.Contains("randomButton  [button]", game.Do("wait 5", "click RandomButton", "click Devana", "click playButton", "wait 3", "show GameScreen"));
			var (seed, map) = (S.MapService.MapSeed, Types());
			game.Do("click randomButton", "wait 1");
			// A new map needs both a new seed and a different field layout.
			Assert.NotEqual(seed, S.MapService.MapSeed);
			Assert.NotEqual(map, Types());
			// Picking Red's capital [1,1] on the new map starts the game, and Red is the first
			// human.
			game.Do("click [1,1]", "wait 2");
			Assert.True(S.GamePlayService.IsGameOn);
			Assert.Equal(Faction.Red, S.FactionService.GetFirstHumanPlayer());
		}

		// The map is the seed's; capitals take capital names, towns town names; the settings leave room for every kind of field.
		[Fact]
		public void ASeedAlwaysMakesTheSameMapWithItsCitiesNamedAndNoException() {
			using var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5", "click RandomButton", "click Devana", "click playButton", "wait 3");
			var settings = MainController.Instance.Settings;
			string first = null;
			// Seeds run 0 to 28 and then 0 again (29 % 29), so the map left at the end must equal
			// the one captured for seed 0.
			for (var seed = 0; seed < 30; seed++) {
				MainController.Instance.StopGame();
				S.MapService.SetRandomMapRequest(seed % 29);
				S.MapService.GenerateMap();
				first ??= Types();
				// Every capital's label must come from the capital names and every town's from the
				// town names, on all 30 maps.
				Assert.All(S.MapService.Map.fields.Where(f => f.IsCapital()), f => Assert.Contains(Name(f), settings.GetCapitalNames));
				Assert.All(S.MapService.Map.fields.Where(f => f.IsTown()), f => Assert.Contains(Name(f), settings.GetTownsNames));
			}
			Assert.Equal(first, Types());
			// No log line from the 30 generations may contain an exception.
			Assert.DoesNotContain(game.Logs, l => l.Contains("Exception"));
		}
	}
}
