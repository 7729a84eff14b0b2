/*
 * Plays quick games through typed commands, then checks the board through the services behind
 * MainController. Most tests start from QuickGame, which takes Red's capital [1,1] with Devana.
 * Since maps are random, the tests build their own situations with Place and Free before clicking
 * units and fields. Round and TakeCapitals move a game forward: Round waits on the next-turn
 * button's animator, and TakeCapitals places a 99-count Red unit beside each capital and attacks
 * it. Fight results and kills are read back from the log lines that GameRun collects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rendania.Services;
using ScriptableObjects.PowerUps;
using Xunit;

namespace Rendania.Tests {
	// A game played from the example: moves, fights, joins, captures, spawns, power-ups, race powers and the end.
	public class PlayTests {
		static IServices S => MainController.Instance.Services;
		/// <summary>
		/// Fields are addressed by grid coordinates, the same ones the commands print as [x,y].
		/// </summary>
		static IField F(int x, int y) => S.MapService.GetField(x, y);
		static IUnit At(IField field) => S.UnitsService.GetUnitAt(field);

		// From the menu: a quick game as Red (capital [1,1]) with Devana, the race owned from the start.
		static GameRun QuickGame(Action<string> before = null) {
			// Runs the extra setup after the tutorial progress is written, both before the game
			// starts.
			var game = new GameRun(data => { GameRun.TutorialFinished(data); before?.Invoke(data); });
			// The waits let the menu load, the map generate and the capital pick take hold before
			// the test acts.
			game.Do("wait 5", "click RandomButton", "click Devana", "click playButton", "wait 3", "click [1,1]", "wait 2");
			return game;
		}

		// Saved progress: the tutorial finished and every race owned.
		static void AllRaces(string data) {
			// Run first for its folder; the file is then overwritten to add races 1 to 4.
			GameRun.TutorialFinished(data);
			File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"),
				"{\"finishedMaps\":\"{\\\"list\\\":[\\\"tutorial-1\\\",\\\"tutorial-2\\\"]}\",\"races\":\"{\\\"list\\\":[1,2,3,4]}\"}");
		}

		// A unit set on a field as a city would spawn it (the maps are random: the tests set up what they need).
		static IUnit Place(Faction faction, int count, IField field) {
			// Loads a unit with the faction's current race, as a city spawn would, then reads it
			// back from the field, so the field should be empty.
			S.UnitsPoolService.LoadUnit(new UnitSetupCommand(count, field, faction), S.RacesService.GetRace(faction));
			return At(field);
		}

		// An empty field next to field where a unit can stand, not a city.
		static IField Free(IField field, params IField[] not) => field.nearbyFields.First(f => f.Accessible && !f.IsCity()
			&& S.UnitsService.FieldIsEmpty(f) && S.PowerUpsService.FieldIsEmpty(f) && !not.Contains(f));

		/// <summary>
		/// All collected log lines as one text, for regex searches of fight results.
		/// </summary>
		static string Logs(GameRun game) => string.Join("\n", game.Logs);

		// Passes the player's turn and lets the others play until it comes back.
		static void Round(GameRun game) {
			// Ends the player's turn, then waits a second at a time, at most 60 times, until the
			// animator shows PlayerTurn or the game is over.
			game.Do("click nextButton", "wait 2");
			for (var i = 0; i < 60 && S.GamePlayService.IsGameOn && !game.Do("show nextTurnButton").Contains("animator PlayerTurn"); i++)
				game.Do("wait 1");
		}

		// Red takes each capital with a big unit set next to it.
		static void TakeCapitals(GameRun game, params IField[] capitals) {
			foreach (var capital in capitals) {
				// The attack starts from a free neighbour; the unit's field also names the unit
				// object clicked next.
				var from = Place(Faction.Red, 99, Free(capital)).Field;
				game.Do("click Unit" + from, "click " + capital, "wait 0.5");
			}
		}

		[Fact]
		public void MovingTakesTheFieldAndAroundItAndUsesAMove() {
			using var game = QuickGame();
			var home = F(1, 1);
			// Adding a second Red unit sets the moves left to 2, so the move below can be checked
			// to use one.
			var second = Place(Faction.Red, 5, Free(home));
			Assert.Contains("movesCounter  \"2\"", game.Do("wait 0.1", "show nextTurnButton"));
			var reach = game.Do("click Unit[1,1]", "show Fields");
			// The target is the reachable, empty, non-city field farthest from the capital, so the
			// move spans the whole range.
			var target = S.MapService.Map.fields.Where(f => S.MapService.InRange(At(home), f) && !f.IsCity() && S.UnitsService.FieldIsEmpty(f))
				.OrderByDescending(f => S.PathFindingService.Distance(home, f)).First();
			// The field dump must show a Highlight line under the target's own line, the regex
			// skipping only the lines indented below it.
			Assert.Matches(Regex.Escape(target.ToString()) + @".*\n(    .*\n)*?    Highlight", reach);
			game.Do("click " + target, "wait 2");
			// Moving takes the target and every empty non-city neighbour for Red.
			Assert.Equal(Faction.Red, target.FactionMember.Faction);
			Assert.All(target.nearbyFields.Where(f => !f.IsCity() && S.UnitsService.FieldIsEmpty(f)), f => Assert.Equal(Faction.Red, f.FactionMember.Faction));
			Assert.Contains("sprite Units/Devana #7F7F7F", game.Do("show Unit" + target));
			Assert.Contains("movesCounter  \"1\"", game.Do("show nextTurnButton"));
			// The neutral fields taken charge the race's power: the power button's bar fills.
			Assert.Matches(@"fill  sprite \S+ scale 0\.\d+", game.Do("show powerButton"));
			// Ending the turn hands it to the computer; Round then waits for Red's second turn.
			Assert.Contains("animator AITurn", game.Do("click nextButton", "wait 1.5", "show nextTurnButton"));
			Round(game);
			var back = game.Do("show nextTurnButton");
			Assert.Contains("turnsCounter  \"2\"", back);
			Assert.Contains("animator PlayerTurn", back);
		}

		[Fact]
		public void HoldingPositionDefendsAndUsesTheUnit() {
			using var game = QuickGame();
			// Clicking a unit and then its own field holds position: a defence effect, its sound,
			// and the unit counts as used.
			var screen = game.Do("click Unit[1,1]", "click [1,1]", "wait 0.2", "show");
			Assert.Contains("UnitDefenceEffect(Clone)", screen);
			Assert.Contains("playing Audio/Sfx/UnitHoldsPosition", screen);
			Assert.True(At(F(1, 1)).Used);
			// With its only unit used, the turn passes to the computer without a click.
			Assert.Contains("animator AITurn", game.Do("wait 1", "show nextTurnButton"));
		}

		[Fact]
		public void FightsKillTheLoserAndCostTheWinnerItsShare() {
			using var game = QuickGame();
			var attacker = At(F(1, 1));
			var count = attacker.Count;
			var second = Place(Faction.Red, 5, Free(F(1, 1)));
			// The strong Green unit goes beside the second Red unit and the weak one beside the
			// capital, each on a field the other setups do not use.
			var strong = Place(Faction.Green, 90, Free(second.Field, F(1, 1)));
			var weak = Free(F(1, 1), strong.Field);
			Place(Faction.Green, 2, weak);
			var greenHome = At(F(1, 6));

			game.Do("click Unit[1,1]", "click " + weak, "wait 0.3");
			// The log gives the defender/attacker ratio. Below 1 the attacker wins and loses
			// floor(count × ratio): count 10 at ratio 0.25 loses 2 and keeps 8.
			var won = float.Parse(Regex.Match(Logs(game), @"defender/attacker: ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
			Assert.True(won < 1);
			Assert.Same(attacker, At(weak));
			Assert.Equal(Faction.Red, weak.FactionMember.Faction);
			Assert.Equal(count - (int)Math.Floor(count * won), attacker.Count);
			Assert.Contains("KILLED: Unit -1 Green", Logs(game));
			// The winner's morale rises above 50, and the Green capital unit's falls below it.
			Assert.True(attacker.Morale > 50);
			Assert.True(greenHome.Morale < 50);

			game.Do("click Unit" + second.Field, "click " + strong.Field, "wait 0.3");
			// The second ratio in the log belongs to this fight. Above 1 the defender survives and
			// loses floor(90 / ratio): at ratio 3 it keeps 60.
			var lost = float.Parse(Regex.Matches(Logs(game), @"defender/attacker: ([\d.]+)")[1].Groups[1].Value, CultureInfo.InvariantCulture);
			Assert.True(lost > 1);
			Assert.Contains("KILLED: Unit -1 Red", Logs(game));
			Assert.Same(strong, At(strong.Field));
			Assert.Equal(90 - (int)Math.Floor(90 / lost), strong.Count);
		}

		[Fact]
		public void JoiningFillsTheFieldAndTheRestStays() {
			using var game = QuickGame();
			var home = At(F(1, 1));
			var count = home.Count;
			var full = Place(Faction.Red, 95, Free(F(1, 1)));
			var small = Place(Faction.Red, 3, Free(F(1, 1), full.Field));
			var other = Place(Faction.Red, 10, Free(small.Field, F(1, 1), full.Field));

			// Moving onto a 95-count ally tops it up to 99 and takes only 4 from the capital's
			// unit, which stays on [1,1] at that field's position.
			game.Do("click Unit[1,1]", "click " + full.Field, "wait 1");
			Assert.Equal(99, full.Count);
			Assert.Same(home, At(F(1, 1)));
			Assert.Equal(count - (99 - 95), home.Count);
			Assert.Equal(F(1, 1).Transform.position, home.gameObject.transform.position);

			var from = small.Field;
			// 3 and 10 fit under the cap, so they merge into 13 and the source field empties.
			game.Do("click Unit" + from, "click " + other.Field, "wait 1");
			Assert.Equal(13, other.Count);
			Assert.Null(At(from));
		}

		[Fact]
		public void TakingATownChangesItsSpriteWithSoundAndEffect() {
			using var game = QuickGame();
			// The attack needs a town with a free neighbour to start from.
			var town = S.CitiesService.Towns.First(t => t.nearbyFields.Any(f => f.Accessible && !f.IsCity() && S.UnitsService.FieldIsEmpty(f)));
			var from = Place(Faction.Red, 20, Free(town)).Field;
			var screen = game.Do("click Unit" + from, "click " + town, "wait 0.3", "show");
			Assert.Contains(town + "  sprite Art/Fields/Town/Red", screen);
			// The capture sound's name may vary in the part before CityCapture.
			Assert.Matches(@"playing Audio/Sfx/Unit\w*CityCapture", screen);
			Assert.Contains("TownCapturedEffect(Clone)", screen);
		}

		[Fact]
		public void BetweenTurnsCitiesNeutralsAndPowerUpsSpawn() {
			using var game = QuickGame();
			var count = At(F(1, 1)).Count;
			// Ending the turn makes cities spawn units at once, growing the capital's unit.
			game.Do("click nextButton");
			Assert.True(At(F(1, 1)).Count > count);
			// Neutrals may not appear at once, so up to ten rounds are played until one does.
			for (var i = 0; i < 10 && S.UnitsService.CountUnits(Faction.Neutral) == 0; i++)
				Round(game);
			var neutrals = S.UnitsService.GetAllUnits(Faction.Neutral);
			Assert.NotEmpty(neutrals);
			// Neutrals spawn only off cities and at least 3 steps from every capital.
			Assert.All(neutrals, u => Assert.True(!u.Field.IsCity() && S.CitiesService.Capitals.All(c => S.PathFindingService.Distance(c, u.Field) >= 3)));
			Assert.Contains("Neutral  animator", game.Do("show factionsBar"));
			var powerUps = S.PowerUpsService.GetPowerUpsFields();
			Assert.NotEmpty(powerUps);
			Assert.All(powerUps, f => Assert.Matches(@"PowerUp\w+\(Clone\)  sprite PowerUps/", game.Do("show " + f)));
		}

		[Fact]
		public void TheNeutralsWholeGameLimitCountsOnlyTheUnitsThatSpawned() {
			// Edits the neutral settings asset before the start: at least one unit per turn, one
			// on the board at most, two over the whole game.
			using var game = QuickGame(data => {
				var info = UnityEngine.Resources.Load<NeutralRaceInfo>("Settings/NeutralRaceInfo");
				(info.MinNeutralUnitsPerTurn, info.MaxNeutralUnits, info.MaxNeutralUnitsWholeGame) = (1, 1, 2);
			});
			S.NeutralFactionService.SpawnUnits();
			S.NeutralFactionService.SpawnUnits();
			// The second spawn adds none while one neutral stands, since at most one may be on the
			// board.
			var neutral = Assert.Single(S.UnitsService.GetAllUnits(Faction.Neutral));
			neutral.KillUnits(neutral.Count);
			// After the neutral is killed, a third spawn still adds one, so the whole-game limit
			// of 2 counted only the one unit that actually spawned.
			S.NeutralFactionService.SpawnUnits();
			Assert.Single(S.UnitsService.GetAllUnits(Faction.Neutral));
		}

		[Fact]
		public void EachChargeHeldSlowsTheChargingOnce() {
			using var game = QuickGame();
			var progress = S.RacesService.GetPowerChargeProgress(Faction.Red);
			S.RacesService.AddPowerChage(Faction.Red);
			S.RacesService.FactionTakenField(Faction.Red, Faction.Neutral);
			var rate = S.MapModelService.PossessedPowersChargeDecreaser;
			// With one charge held, taking a neutral field adds the per-field Devana charge times
			// the decreaser twice: charge 0.1 at rate 0.5 gives 0.025. The check uses 4 decimals.
			Assert.Equal(progress + S.MapModelService.DevanaChargePerField * rate * rate, S.RacesService.GetPowerChargeProgress(Faction.Red), 4);
		}

		[Fact]
		public void ADelayScheduledAgainRunsOnce() {
			using var game = QuickGame();
			var runs = 0;
			Action count = () => runs++;
			S.AsynchService.ExecuteAfter(count, 1);
			// The same delegate scheduled twice for one second must fire once within two seconds.
			S.AsynchService.ExecuteAfter(count, 1);
			game.Do("wait 2");
			Assert.Equal(1, runs);
		}

		[Fact]
		public void APowerUpGoesToTheUnitThatStepsOnIt() {
			using var game = QuickGame();
			// Each power-up type gets its own field with an empty neighbour: a 10-count Red unit
			// goes on the neighbour and the power-up on the field. The dictionary is built in
			// order, so each search skips what the earlier ones took.
			var units = Enum.GetValues<PowerUpType>().ToDictionary(type => type, type => {
				var field = S.MapService.Map.fields.First(f => f.Accessible && !f.IsCity() && S.UnitsService.FieldIsEmpty(f)
					&& S.PowerUpsService.FieldIsEmpty(f) && f.nearbyFields.Any(n => n.Accessible && !n.IsCity() && S.UnitsService.FieldIsEmpty(n) && S.PowerUpsService.FieldIsEmpty(n)));
				var unit = Place(Faction.Red, 10, Free(field));
				S.PowerUpsService.SpawnPowerUp(type, field);
				return (unit, field);
			});
			foreach (var (unit, field) in units.Values)
				game.Do("click Unit" + unit.Field, "click " + field, "wait 1");
			Assert.Empty(S.PowerUpsService.GetPowerUpsFields());
			// The units power-up brings 10 to 20 and the morale one leaves 70; the upgrade shows
			// on the capital, and the power button holds two charges.
			Assert.Equal(20, units[PowerUpType.Units].unit.Count);
			Assert.Equal(70, units[PowerUpType.Morale].unit.Morale);
			Assert.Contains("upgradeIcon  sprite", game.Do("show [1,1]"));
			Assert.Contains("countText  \"2\"", game.Do("show powerButton"));
		}

		[Fact]
		public void EachRacesPowerDoesItsWork() {
			using var game = new GameRun(AllRaces);
			// Four hot-seat slots take the races in order and capitals [1,1], [1,6], [8,1], [8,6].
			// The checks use these as Red, Green, Blue and Magenta with Svarog, Devana, Nyja and
			// Veles.
			game.Do("wait 5", "click HotSeatButton", "click Players4", "click Player1", "click Svarog", "click Player2", "click Devana",
				"click Player3", "click Nyja", "click Player4", "click Veles", "click playButton", "wait 3",
				"click [1,1]", "click [1,6]", "click [8,1]", "click [8,6]", "wait 2");
			var bar = game.Do("show factionsBar");
			foreach (var race in new[] { "Svarog", "Devana", "Nyja", "Veles" })
				Assert.Contains("powerIcon  sprite Art/UI/Powers/" + race, bar);

			game.Do("click powerButton");
			// Svarog's power raises Red's unit's morale from 50 and lowers Blue's by the model's
			// amounts, and uses up the charge.
			Assert.Equal(50 + S.MapModelService.SvarogPowerMoraleGrowth, At(F(1, 1)).Morale);
			Assert.Equal(50 + S.MapModelService.SvarogPowerMoraleReduction, At(F(8, 1)).Morale);
			Assert.Contains("countText  \"0\"", game.Do("show powerButton"));

			// Passing the turn reaches Green, whose Devana power adds the model's growth to its
			// capital unit.
			game.Do("click nextButton", "wait 3");
			var count = At(F(1, 6)).Count;
			Assert.Contains("DevanaPowerEffect(Clone)", game.Do("click powerButton", "show Effects"));
			Assert.Equal(count + S.MapModelService.DevanaPowerUnitsGrowth, At(F(1, 6)).Count);

			// Nyja's power aimed at Green's capital kills the unit there.
			game.Do("click nextButton", "wait 3", "click powerButton", "click [1,6]");
			Assert.Null(At(F(1, 6)));
			Assert.Contains("KILLED: Unit -1 Green", Logs(game));

			var town = S.CitiesService.Towns.First();
			// Magenta is given a town so Veles's power has a target.
			S.MapService.GrantField(town, Faction.Magenta);
			game.Do("click nextButton", "wait 3", "click powerButton", "click " + town);
			Assert.Contains("upgradeIcon  sprite", game.Do("show " + town));
			Assert.Contains("VelesPowerEffect(Clone)", game.Do("show Effects"));

			// Called off by the turn's end, Veles's power leaves no click on the player's units that still uses it.
			var other = S.CitiesService.Towns.First(t => t != town && S.UnitsService.FieldIsEmpty(t));
			// Magenta gets another town with a unit and a charge; the power is started and the
			// turn ended before any target is clicked.
			S.MapService.GrantField(other, Faction.Magenta);
			Place(Faction.Magenta, 5, other);
			S.RacesService.AddPowerChage(Faction.Magenta);
			game.Do("click powerButton", "click nextButton", "wait 3");
			// The turn is passed up to six times until Magenta plays again.
			for (var i = 0; i < 6 && S.TurnService.Current != Faction.Magenta; i++) game.Do("click nextButton", "wait 3");
			game.Do("click Unit" + other);
			Assert.DoesNotContain("upgradeIcon  sprite", game.Do("show " + other));
		}

		[Fact]
		public void TakingTheLastCapitalsWinsTheGameAndUnlocksARace() {
			using var game = QuickGame();
			// Taking Green's only capital removes every Green unit and field and marks Green as
			// lost.
			TakeCapitals(game, F(1, 6));
			Assert.Equal(0, S.UnitsService.CountUnits(Faction.Green));
			Assert.DoesNotContain(S.MapService.Map.fields, f => f.FactionMember.Faction == Faction.Green);
			Assert.Contains("Green  animator Lost", game.Do("show factionsBar"));
			var capital = game.Do("show");
			Assert.Contains("[1,6]  sprite Art/Fields/Capital/Red", capital);
			Assert.Contains("CapitalCapturedEffect(Clone)", capital);

			// Taking the last two capitals ends the game in victory, and the results popup then
			// covers the board's buttons.
			TakeCapitals(game, F(8, 1), F(8, 6));
			Assert.Contains("resultText  \"Victory!\"", game.Do("show GameResultsPopup(Clone)"));
			Assert.Contains("covered by GameResultsPopup", game.Do("click nextButton"));
			// The saved state holds stats as a JSON string inside the JSON, so the won-games count
			// is searched in that string.
			var saved = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(game.Data, "CognitoSync", "PlayerState.json")));
			Assert.Contains("\"gamesWon\":1", saved.RootElement.GetProperty("stats").GetString());
			// One game won unlocks Svarog, which showed "Play 1 game" before.
			var menu = game.Do("click closeButton", "wait 3", "click RandomButton", "click Svarog", "show playButton");
			Assert.Contains("playButton  [button]", menu);
		}

		[Fact]
		public void AHotSeatGameTellsWhichPlayerWon() {
			using var game = new GameRun(GameRun.TutorialFinished);
			// Two hot-seat players both take Devana. Red capturing every other capital names Red
			// the winner, and closing the popup returns to the menu.
			game.Do("wait 5", "click HotSeatButton", "click Player1", "click Devana", "click Player2", "click Devana", "click playButton", "wait 3",
				"click [1,1]", "click [1,6]", "wait 2");
			TakeCapitals(game, F(1, 6), F(8, 1), F(8, 6));
			Assert.Contains("resultText  \"Red wins!\"", game.Do("show GameResultsPopup(Clone)"));
			Assert.Contains("HotSeatButton", game.Do("click closeButton", "wait 3", "show"));
		}

		[Fact]
		public void TheGameMenuRestartsOrLeadsToTheMenu() {
			using var game = QuickGame();
			// Restart keeps the seed, shows the capital pick again and stops the game until a
			// capital, here [8,6], is picked.
			var seed = S.MapService.MapSeed;
			var banner = game.Do("click gameMenuButton", "click restartButton", "wait 3", "show infoBanner");
			Assert.Contains("animator Show", banner);
			Assert.Contains("Pick your capital", banner);
			Assert.False(S.GamePlayService.IsGameOn);
			Assert.Equal(seed, S.MapService.MapSeed);
			game.Do("click [8,6]", "wait 2");
			Assert.True(S.GamePlayService.IsGameOn);
			Assert.Contains("RandomButton", game.Do("click gameMenuButton", "click menuButton", "wait 3", "show"));
		}
	}
}
