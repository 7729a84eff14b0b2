/*
 * Checks where a start leads: with no saved progress, to the tutorial's first map; with the
 * tutorial saved as finished, to the menu. A second MainController must leave the first as the
 * instance, log no exception and leave the menu working.
 */
using Xunit;

namespace Rendania.Tests {
	public class StartTests {
		[Fact]
		public void FirstStartOpensTheTutorialsFirstMap() {
			using var game = new GameRun();
			var screen = game.Do("wait 5", "show");
			Assert.Contains("[0,0]", screen);
			Assert.Contains("nextTurnButton", screen);
			Assert.Contains("Welcome, commander!", screen);
			Assert.DoesNotContain("Exception", string.Join("\n", game.Logs));
		}

		[Fact]
		public void LaterStartOpensTheMenu() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var screen = game.Do("wait 5", "show");
			Assert.Contains("RandomButton", screen);
			Assert.Contains("CampaignButton", screen);
			Assert.DoesNotContain("[0,0]", screen);
		}

		[Fact]
		public void ASecondControllerGivesWayToTheFirst() {
			using var game = new GameRun(GameRun.TutorialFinished);
			game.Do("wait 5");
			var first = MainController.Instance;
			// A second controller added at runtime, after the first has started.
			new UnityEngine.GameObject("Controller").AddComponent<MainController>();
			game.Do("wait 1");
			Assert.Same(first, MainController.Instance);
			Assert.DoesNotContain(game.Logs, line => line.Contains("Exception"));
			Assert.Contains("playButton", game.Do("click RandomButton", "show"));
		}
	}
}
