using System.IO;
using Rendania.Controller;
using Rendania.Services;
using Xunit;

namespace Rendania.Tests {
	public class RankedTests {
		static IServices Services => MainController.Instance.Services;

		/// <summary>
		/// Game output may use CRLF line breaks, so they become LF and the "\n" patterns below
		/// match on every platform.
		/// </summary>
		static string Play(GameRun game, params string[] lines) => game.Do(lines).Replace("\r\n", "\n");

		// Plays the ranked map Valley as Devana at that difficulty, and wins it: its only enemy loses its capital.
		static string Win(GameRun game, string difficulty = "Easy") {
			Play(game, "click RankedButton", "click Map1", "click playButton", "click Devana", "click " + difficulty, "click playButton", "wait 3");
			// Ends the match through the faction service instead of playing it out; the wait
			// before it lets the map load first.
			Services.FactionService.FactionLost(Faction.Blue);
			return Play(game, "wait 1", "show GameResultsPopup(Clone)");
		}

		[Fact]
		public void ScreenShowsTheNewestSeasonAndItsMaps() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var screen = Play(game, "wait 3", "click RankedButton", "show rankedScreen");
			// The newest season is shown as already selected, so its button is not interactable.
			Assert.Contains("Season1  [button, not interactable]\n    text  \"Season 1\"", screen);
			Assert.Contains("Map1  [button]\n    mapMiniature  sprite Art/Miniatures/Valley\n    players  \"2\"\n    mapName  \"Valley\"\n    sizeText  \"Small\"", screen);
			Assert.Contains("Map2  [button, not interactable]\n    mapMiniature  sprite Art/Miniatures/Highlands\n    players  \"3\"\n"
				+ "    mapName  \"Highlands\"\n    raceLocked  \"Race locked\"\n    sizeText  \"Medium\"", screen);
			// Play is only offered once a map is picked.
			Assert.DoesNotContain("playButton", screen);
		}

		[Fact]
		public void PickedMapShowsItsRankingAndPlaysThroughThePickScreen() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var picked = Play(game, "wait 3", "click RankedButton", "click Map1", "show rankedScreen");
			Assert.Contains("playButton  [button]", picked);
			// With no score posted yet, the first rank shows "-".
			Assert.Contains("ranking\n    Rank1\n      playerName  \"-\"", picked);
			Assert.Contains("racePicker", Play(game, "click playButton", "show PickScreen(Clone)"));
			var started = Play(game, "click Devana", "click playButton", "wait 3", "show");
			Assert.Contains("[7,5]", started);
			Assert.Contains("Unit[1,1]\n          sprite  sprite Units/Devana", started);
			Assert.True(Services.MapService.IsRankedMap);
		}

		[Fact]
		public void WinPostsTheScoreThatTheRankingListsAndKeepsThePersonalBest() {
			using var game = new GameRun(GameRun.TutorialFinished);
			Play(game, "wait 3");
			var result = Win(game, "Medium");
			Assert.Contains("currentScore\n        icon  sprite Art/UI/Difficulty/Medium\n        text  \"1\"", result);
			// A first win has no personal best to show, and posting is on by default.
			Assert.DoesNotContain("personalBestScore", result);
			Assert.Contains("sendToggle  [toggle on]", result);
			// Saving with an empty name keeps the nick picker open.
			Assert.Contains("saveButton", Play(game, "click saveButton", "show nickPicker"));
			Assert.Contains("no active object", Play(game, "type inputField Zorya", "click saveButton", "show nickPicker"));
			Play(game, "click closeButton", "wait 3");
			var ranking = Play(game, "click RankedButton", "click Map1", "show ranking");
			Assert.Contains("Rank1\n    playerName  \"Zorya\"\n    score  \"1\"\n    place  \"1\"", ranking);
			Assert.Contains("difficulty  sprite Art/UI/Difficulty/Medium", ranking);
			// The personal best is stored under the season and map key.
			Assert.Equal(1, Services.PlayerStateService.GetPersonalBestFor("ranked-s1-valley").score);

			Play(game, "click backButton");
			// A win at a lower difficulty keeps the Medium best and offers no posting.
			var again = Win(game, "Easy");
			Assert.Contains("personalBestScore\n        icon  sprite Art/UI/Difficulty/Medium\n        text  \"1\"", again);
			Assert.DoesNotContain("sendToggle", again);
			Assert.Contains("RankedButton", Play(game, "click closeButton", "wait 3", "show"));
			Assert.Equal(Difficulty.Medium, Services.PlayerStateService.GetPersonalBestFor("ranked-s1-valley").difficulty);

			// A second player, with a data folder of their own and the same table, adds a row of their own.
			var table = File.ReadAllText(Path.Combine(game.Data, "DynamoDB.json"));
			// The copied table gives the second player the first player's posted row.
			using var second = new GameRun(data => { GameRun.TutorialFinished(data); File.WriteAllText(Path.Combine(data, "DynamoDB.json"), table); });
			Play(second, "wait 3");
			Win(second, "Hard");
			Play(second, "type inputField Bob", "click saveButton", "click closeButton", "wait 3");
			var both = Play(second, "click RankedButton", "click Map1", "show ranking");
			Assert.Contains("Rank1\n    playerName  \"Bob\"", both);
			// Bob's Hard win is listed above Zorya's Medium one.
			Assert.Contains("Rank2\n    playerName  \"Zorya\"", both);
		}

		[Fact]
		public void UnreadableStoreFailsTheRankingAndThePostUntilRetried() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var store = Path.Combine(game.Data, "DynamoDB.json");
			// A store that cannot be parsed makes both loading and posting fail.
			File.WriteAllText(store, "not a table");
			Assert.Contains("failedText  \"The ranking could not be loaded.\"", Play(game, "wait 3", "click RankedButton", "click Map1", "show ranking"));
			Play(game, "click backButton");
			Win(game);
			var failed = Play(game, "type inputField Zorya", "click saveButton", "click closeButton", "show rankedManager");
			Assert.Contains("errorPanel", failed);
			Assert.Contains("retryButton  [button]", failed);
			// Without the file, the retry starts a new table and the post goes through.
			File.Delete(store);
			Assert.Contains("RankedButton", Play(game, "click retryButton", "wait 3", "show"));
			Assert.Contains("Zorya", File.ReadAllText(store));
		}
	}
}
