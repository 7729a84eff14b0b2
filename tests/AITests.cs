/*
 * Drives whole games through GameRun's scripted commands and checks how the computer factions and
 * neutral units act: turn order, choice of target, patrols, powers, difficulty, fast-forward and a
 * game played only by the AI. Every test starts either through QuickGame or through its own
 * GameRun setup, and both seed the engine's Random in the setup callback so the AI's rolls repeat
 * from run to run. Pass advances time and tests a condition after each wait. Whenever it is Red's
 * turn, Pass closes dialogs and ends the turn. The helpers read live services through
 * MainController.Instance, so they only work while a run is alive, and each test disposes its run
 * with using.
 */
using System;
using System.IO;
using System.Linq;
using Rendania.AI.Actions;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

namespace Rendania.Tests {
	public class AITests {
		/// <summary>
		/// Expression-bodied, so every access reads MainController.Instance again and reaches the
		/// run that is alive now, not one captured by an earlier test.
		/// </summary>
		static IServices Services => MainController.Instance.Services;
		static ISettings Settings => MainController.Instance.Settings;
		/// <summary>
		/// The factions whose fields and power use are asserted as AI play; Red is the player, and
		/// Neutral is checked separately.
		/// </summary>
		static readonly Faction[] AIFactions = { Faction.Green, Faction.Blue, Faction.Magenta };

		// A quick game from the menu, the player Red (Devana) at (1,1); the engine's random numbers seeded.
		static GameRun QuickGame(string difficulty = "Medium", int seed = 1) {
			// The seed is set in the same callback that prepares the saved progress, before any
			// command runs, so a given seed replays the same AI choices.
			var game = new GameRun(data => { GameRun.TutorialFinished(data); Random.InitState(seed); });
			// Walks the menu: random map, Devana, the difficulty, play, then Red's capital at
			// [1,1]; the waits let screens and the map load.
			game.Do("wait 5", "click RandomButton", "click Devana", "click " + difficulty, "click playButton", "wait 3", "click [1,1]", "wait 2");
			return game;
		}

		// The player only passes (and closes dialogs) until done or the game ends.
		static void Pass(GameRun game, Func<bool> done, int waits = 100) {
			// Stops after waits rounds or as soon as the game is over, so a condition that is
			// never met ends the loop and the caller's asserts decide the result.
			for (int i = 0; i < waits && Services.GamePlayService.IsGameOn; i++) {
				game.Do("wait 3");
				if (done()) return;
				// Dialogs are closed and the turn is ended only on Red's turn; during the AI's
				// turns the loop just keeps waiting.
				if (Services.TurnService.Current == Faction.Red) game.Do("click closeButton", "click nextButton");
			}
		}

		/// <summary>
		/// Red's turn counts as begun only once nextButton is interactable again, which waits out
		/// the hand-over instead of trusting TurnService alone.
		/// </summary>
		static Func<bool> PlayersTurn(GameRun game) =>
			() => Services.TurnService.Current == Faction.Red && game.Find<UnityEngine.UI.Button>("nextButton").interactable;

		static IField Field(int x, int y) => Services.MapService.GetField(new Vector2Int(x, y));

		/// <summary>
		/// LoadUnit places count soldiers of that faction's race on the field, and the unit is then
		/// read back from the field.
		/// </summary>
		static IUnit Spawn(IField field, Faction faction, int count) {
			Services.UnitsPoolService.LoadUnit(new UnitSetupCommand(count, field, faction), Services.RacesService.GetRace(faction));
			return Services.UnitsService.GetUnitAt(field);
		}

		// A free field at that distance from Red's capital and away from the others.
		static IField FreeField(int fromRed) => Services.MapService.Map.fields.First(f => f.Accessible && !f.IsCity()
			&& Services.UnitsService.FieldIsEmpty(f) && Services.PathFindingService.Distance(Field(1, 1), f) == fromRed
			&& Services.CitiesService.Capitals.All(c => c == Field(1, 1) || Services.PathFindingService.Distance(c, f) > 3));

		/// <summary>
		/// Counts the fields owned by the faction; it is compared before and after the AI turns to
		/// see whether each faction expanded.
		/// </summary>
		static int Owned(Faction faction) => Services.MapService.Map.fields.Count(f => f.FactionMember.Faction == faction);

		/// <summary>
		/// After one full round, the neutral unit must have moved under the default neutral
		/// behaviour, every AI faction must own more fields than before, and turn 2 must open with
		/// fast-forward disabled for the player.
		/// </summary>
		[Fact]
		public void AIFactionsAndNeutralsPlayTheirTurnsThenItIsThePlayersTurn() {
			using var game = QuickGame();
			// Eight neutral soldiers three steps from Red's capital and more than three from any
			// other capital, so their first move is their own.
			var neutral = Spawn(FreeField(3), Faction.Neutral, 8);
			var neutralField = neutral.Field;
			// Each AI faction's field count, taken before the turn is ended.
			var owned = AIFactions.ToDictionary(f => f, Owned);

			game.Do("click nextButton");
			Pass(game, PlayersTurn(game));

			// Assert.Same checks reference identity: the unit holds the very behaviour object kept
			// in Settings.
			Assert.Same(Settings.AIDefaultNeutral, neutral.Behaviour);
			Assert.NotEqual(neutralField, neutral.Field);
			Assert.All(AIFactions, f => Assert.True(Owned(f) > owned[f], f + " took no field"));
			var screen = game.Do("show nextTurnButton", "show fastForwardButton");
			Assert.Contains("turnsCounter  \"2\"", screen);
			Assert.Contains("nextButton  [button]", screen);
			Assert.Contains("fastForwardButton  [button, not interactable]", screen);
		}

		/// <summary>
		/// A 60-strong Green unit two steps from Red's capital must choose to attack it. A 2-strong
		/// unit must pick some other possible action. JoinAction must offer the weak unit a Green
		/// unit to join and must refuse the strong one.
		/// </summary>
		[Fact]
		public void UnitsGoForWhatTheyCanTake() {
			using var game = QuickGame();
			IUnit strong = Spawn(FreeField(2), Faction.Green, 60), weak = Spawn(FreeField(2), Faction.Green, 2);

			var attack = Services.AIService.GetMostValuableAction(strong);
			Assert.Equal(("AttackAction", Field(1, 1)), (attack.action, attack.fieldToChose));
			var other = Services.AIService.GetMostValuableAction(weak);
			Assert.True(other.isPossible && other.action != "AttackAction" && other.fieldToChose != Field(1, 1));

			// Single also asserts that the default player behaviour holds exactly one JoinAction.
			var join = Settings.AIDefaultPlayer.Actions.OfType<JoinAction>().Single();
			Assert.Equal(Faction.Green, Services.UnitsService.GetUnitAt(join.IsPossible(weak, Services).fieldToChose).FactionMember.Faction);
			Assert.False(join.IsPossible(strong, Services).isPossible);
		}

		// Unit 21's patrol moves as logged: the field it stood on and the path point it headed for.
		static System.Collections.Generic.List<(IField from, IField to)> PatrolMoves(GameRun game) => game.Logs
			.Where(l => l.Contains("Unit 21 Blue") && l.Contains("PatrolAction"))
			.Select(l => (FieldIn(l, l.IndexOf(" on [")), FieldIn(l, l.LastIndexOf('[')))).ToList();

		/// <summary>
		/// Takes the first [x,y] at or after position at: the text after that bracket is cut at the
		/// next ']' and split on ','. For "on [5,1] to [5,5]" with at on " on [", it yields
		/// Field(5,1), and with the last '[' it yields Field(5,5).
		/// </summary>
		static IField FieldIn(string log, int at) {
			var xy = log.Substring(log.IndexOf('[', at) + 1).Split(']')[0].Split(',');
			return Field(int.Parse(xy[0]), int.Parse(xy[1]));
		}

		/// <summary>
		/// Opens the frozen-river campaign map (slot 4) with its three earlier maps marked
		/// finished, and checks that Blue unit 21 patrols from [5,1] toward [5,5].
		/// </summary>
		[Fact]
		public void APatrollingUnitWalksItsPath() {
			using var game = new GameRun(data => {
				Directory.CreateDirectory(Path.Combine(data, "CognitoSync"));
				// The finishedMaps value is a JSON string nested inside the file's JSON, hence the
				// doubly escaped quotes.
				File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"),
					"{\"finishedMaps\":\"{\\\"list\\\":[\\\"tutorial-1\\\",\\\"tutorial-2\\\",\\\"border-1\\\"]}\"}");
				Random.InitState(1);
			});
			game.Do("wait 5", "click CampaignButton", "click CampaignSlot(Clone)#4", "wait 5", "click closeButton", "wait 5");
			// Single also asserts that exactly one Blue unit has Id 21.
			IUnit patrol = Services.UnitsService.GetAllUnits(Faction.Blue).Single(u => u.Id == 21);
			Assert.Equal(new Vector2Int(5, 1), patrol.Field.ToVector());

			// The map's dialogs may come in the AI's turn too (the storm): they are closed whenever shown.
			for (int i = 0; i < 20 && PatrolMoves(game).Count < 2; i++)
				game.Do("wait 3", "click closeButton", Services.TurnService.Current == Faction.Red ? "click nextButton" : "wait 0");

			// Read again after the loop, which may stop on its round limit; at least one move must
			// have been logged, or moves[0] throws.
			var moves = PatrolMoves(game);
			// From its start it heads for the path's next point, and keeps to it from where it stopped on the way
			// (the map's own triggers may take the unit away before a second move).
			Assert.Equal((Field(5, 1), Field(5, 5)), moves[0]);
			if (moves.Count > 1) {
				Assert.Equal(Field(5, 5), moves[1].to);
				// The second move must start nearer to [5,5] than the patrol's start at [5,1] was.
				Assert.True(Services.PathFindingService.Distance(moves[1].from, Field(5, 5)) < Services.PathFindingService.Distance(Field(5, 1), Field(5, 5)));
			}
		}

		/// <summary>
		/// On Hard with seed 5, passing until some faction uses a power must end with an AI faction
		/// as the user.
		/// </summary>
		[Fact]
		public void AnAIFactionUsesItsPower() {
			using var game = QuickGame("Hard", 5);
			var user = Faction.None;
			// Records the faction behind each power use; Faction.None means no use has been seen
			// yet.
			Services.RacesService.PowersManager.OnPowerUsed += () => user = Services.RacesService.PowersManager.LastPowerUsage.faction;

			Pass(game, () => user != Faction.None);

			Assert.Contains(user, AIFactions);
		}

		/// <summary>
		/// Svarog's power is analysed for Green. It gives no result with one unit, value 80 and
		/// place [1,6] once a 10-soldier unit is added, and no result again after the charge is
		/// removed, or for Neutral.
		/// </summary>
		[Fact]
		public void APowerIsWeighedOnlyWithAChargeAndWhenWorthItsMinimum() {
			using var game = QuickGame();
			var analyzer = new AIPowerAnalyzer(Services);
			Services.RacesService.SetRace(Faction.Green, Race.Svarog);

			Assert.Null(analyzer.GetPowerAnalysis(Faction.Green)); // one unit: 40 morale to gain, worth less than 50
			Spawn(FreeField(3), Faction.Green, 10);
			var analysis = analyzer.GetPowerAnalysis(Faction.Green);
			Assert.Equal(80, analysis.value);
			Assert.Equal(Field(1, 6).Postion, analysis.placeToShow);
			Services.RacesService.RemovePowerCharge(Faction.Green);
			Assert.Null(analyzer.GetPowerAnalysis(Faction.Green));
			Assert.Null(analyzer.GetPowerAnalysis(Faction.Neutral));
		}

		/// <summary>
		/// Easy and Hard are played on the same map and seed. Red's growth must match on both. The
		/// AI city at [1,6] must grow more on Hard, and only Easy may log difficulty-driven
		/// mistakes.
		/// </summary>
		[Fact]
		public void DifficultyChangesAICityGrowthAndMistakes() {
			(int ai, int player, int mistakes) Play(string difficulty) {
				using var game = QuickGame(difficulty);
				// Reseeding with 7 before every GetSpawnAmount gives both difficulties the same
				// random draws, so any gap in growth comes from the difficulty alone.
				int Growth(IField at) { Random.InitState(7); return Services.CitiesService.GetSpawnAmount(Services.CitiesService.Cities.Single(c => c.Field == at)); }
				var units = AIFactions.SelectMany(f => Services.UnitsService.GetAllUnits(f)).ToList();
				// Thirty rounds of move analysis over all AI units, so that Easy has many chances
				// to log a mistake.
				for (int i = 0; i < 30; i++) new AIMoveAnalyzer(Services).AnalyzeMove(units);
				return (Growth(Field(1, 6)), Growth(Field(1, 1)), game.Logs.Count(l => l.Contains("difficulty-driven mistake")));
			}

			var easy = Play("Easy");
			var hard = Play("Hard");

			Assert.Equal(easy.player, hard.player);
			Assert.True(hard.ai > easy.ai);
			Assert.True(easy.mistakes > 0);
			Assert.Equal(0, hard.mistakes);
		}

		/// <summary>
		/// Fast-forward sets Time.timeScale to the settings' scale during AI turns. It drops back
		/// to 1 on Red's turn with the button disabled, and it applies again after the next turn
		/// ends without another click.
		/// </summary>
		[Fact]
		public void FastForwardSpeedsUpTheAITurnsOnly() {
			using var game = QuickGame();
			game.Do("click nextButton", "wait 2", "click fastForwardButton");
			Assert.Equal(Settings.FastForwardScale, Time.timeScale);

			Pass(game, PlayersTurn(game));
			Assert.Equal(1f, Time.timeScale);
			Assert.Contains("not interactable", game.Do("show fastForwardButton"));

			game.Do("click nextButton", "wait 2");
			Assert.Equal(Settings.FastForwardScale, Time.timeScale);
		}

		/// <summary>
		/// On Hard with seed 5 and fast-forward on, up to 200 rounds of passing must end the game
		/// with resultText on screen.
		/// </summary>
		[Fact]
		public void AGameLeftToTheAIRunsToAWinner() {
			using var game = QuickGame("Hard", 5);
			game.Do("click nextButton", "wait 2", "click fastForwardButton");

			Pass(game, () => false, 200);

			Assert.False(Services.GamePlayService.IsGameOn);
			Assert.Contains("resultText", game.Do("show"));
		}
	}
}
