/*
 * Checks the campaign: the chapter screen, each map's triggers and the actions they run, the
 * results and analytics that follow, and CampaignService's level numbering and map chaining.
 * Finished writes a saved PlayerState.json that lists finished map hashes before a run starts,
 * which unlocks later maps; a GameRun with no setup opens the tutorial. Play runs commands and
 * turns "\r\n" into "\n", so the multi-line screen dumps below can be matched literally.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Rendania.Model;
using Rendania.Model.Direction;
using Rendania.Services;
using UnityEngine.Analytics;
using Xunit;

namespace Rendania.Tests {
	public class CampaignTests {
		static IServices Services => MainController.Instance.Services;

		// Saved progress of a previous run: these campaign maps finished.
		static System.Action<string> Finished(params string[] hashes) => data => {
			Directory.CreateDirectory(Path.Combine(data, "CognitoSync"));
			// Each hash is quoted twice over, once for the inner JSON and once for the outer
			// string. Finished("a", "b") writes {"finishedMaps":"{\"list\":[\"a\",\"b\"]}"}.
			File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"),
				"{\"finishedMaps\":\"{\\\"list\\\":[" + string.Join(",", hashes.Select(h => "\\\"" + h + "\\\"")) + "]}\"}");
		};

		static string Play(GameRun game, params string[] lines) => game.Do(lines).Replace("\r\n", "\n");

		/// <summary>
		/// Chapter one lists the tutorial with its first map checked. Chapter two's first map is
		/// playable, while the frozen river stays locked until it is won. Clicking the locked slot
		/// does nothing, and the open slot opens its briefing.
		/// </summary>
		[Fact]
		public void CampaignScreenListsChaptersAndMapsPlayableInOrderWithCheckMarks() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var screen = Play(game, "wait 3", "click CampaignButton", "show slotsParent");
			// Each nesting level adds two spaces in the dump, so this checkmark belongs to slot
			// #1.
			Assert.Contains("CampaignChapter(Clone)#1\n    text  \"Tutorial\"\n  CampaignSlot(Clone)#1  [button]\n    text  \"First steps\"\n    checkmark", screen);
			Assert.Contains("CampaignChapter(Clone)#2\n    text  \"The border war\"\n  CampaignSlot(Clone)#3  [button]\n    text  \"The border towns\"\n"
				+ "  CampaignSlot(Clone)#4  [button, not interactable]\n    text  \"The frozen river\"\n", screen);
			Assert.Contains("not interactable", Play(game, "click CampaignSlot(Clone)#4"));
			Assert.Contains("Two border towns", Play(game, "click CampaignSlot(Clone)#3", "wait 3", "show directoryPopup"));
		}

		/// <summary>
		/// The tutorial opens with a welcome that blocks input and both buttons, then shows its
		/// goal. An arrow points the way until the town is taken, the goal is then ticked, and a UI
		/// arrow points onward. Ending the turn hands play to Blue until turn 2 comes back to Red.
		/// </summary>
		[Fact]
		public void TutorialMapsTriggersRunTheirActions() {
			using var game = new GameRun();
			var intro = Play(game, "wait 3", "show GameScreen", "click Unit[2,2]");
			Assert.Contains("Welcome, commander!", intro);
			Assert.Contains("nextButton  [button, not interactable]", intro);
			Assert.Contains("goalsButton  [button, not interactable]", intro);
			// The click on the unit must land on inputBlocker while the welcome is up.
			Assert.Contains("Unit[2,2] is covered by inputBlocker", intro);
			Assert.Contains("\"Take the town\"", Play(game, "click closeButton", "show goalsPopup"));
			var free = Play(game, "click closeButton", "wait 2", "show");
			Assert.Contains("WorldArrow/container", free);
			Assert.Contains("nextButton  [button]", free);
			Assert.Contains("\"Take the enemy capital\"", Play(game, "click goalsButton", "show goalsPopup"));
			Assert.Contains("goalsButton  [button]", Play(game, "click closeButton", "show GameScreen"));

			var taken = Play(game, "click Unit[2,2]", "click [3,2]", "wait 1", "show");
			Assert.DoesNotContain("WorldArrow/container", taken);
			// The checkmark line directly under the goal's text marks the goal as achieved.
			Assert.Contains("\"Take the town\"\n        checkmark", taken);
			Assert.Contains("UIArrow/container", Play(game, "click closeButton", "show uiArrow"));

			var enemy = Play(game, "click nextButton", "wait 3", "show");
			Assert.Contains("Now the enemy moves", enemy);
			Assert.DoesNotContain("UIArrow/container", enemy);
			Assert.Equal(Faction.Blue, Services.TurnService.Current);
			Assert.Contains("turnsCounter  \"2\"", Play(game, "click closeButton", "wait 10", "show nextTurnButton"));
			Assert.Equal(Faction.Red, Services.TurnService.Current);
		}

		/// <summary>
		/// The border-towns map builds its units and ruins from its model and holds time at 0 while
		/// the opening dialog is up. It shows the victory dialog only once both towns are Red's,
		/// and raises the capital's spawn range. After the neutrals die it blocks input briefly,
		/// and reinforcing the capital puts a power-up on [3,3].
		/// </summary>
		[Fact]
		public void BorderTownsPlaysItsModelAndRunsItsTriggers() {
			using var game = new GameRun(GameRun.TutorialFinished);
			var map = Play(game, "wait 3", "click CampaignButton", "click CampaignSlot(Clone)#3", "wait 3", "show");
			Assert.Contains("Ruins(Clone)  sprite Elements/Ruins", map);
			Assert.Contains("Unit[4,1]\n          sprite  sprite Units/Neutral", map);
			Assert.Contains("Unit[6,3]\n          sprite  sprite Units/Veles", map);
			Assert.Contains("Unit[1,3]\n          sprite  sprite Units/Devana\n          flag  sprite Art/UI/Flags/Red\n          countText  \"8\"", map);
			Assert.Equal(0f, UnityEngine.Time.timeScale);
			Assert.Contains("Take both border towns", Play(game, "click closeButton", "show goalsPopup"));
			Assert.Equal(1f, UnityEngine.Time.timeScale);
			Assert.DoesNotContain("goalsPopup", Play(game, "wait 5", "show GameScreen"));

			var fields = Services.MapService;
			fields.GrantField(fields.GetField(4, 1), Faction.Red);
			Assert.DoesNotContain("directoryPopup", Play(game, "show GameScreen"));
			fields.GrantField(fields.GetField(4, 5), Faction.Red);
			Assert.Contains("Both towns are ours", Play(game, "show directoryPopup"));
			var capital = Services.CitiesService.Cities.First(c => c.Field == fields.GetField(1, 3));
			// The reward adds 10 to both ends: with MinIncrease 2 and MaxIncrease 5 the spawn
			// amount must lie in 12..15.
			Assert.InRange(Services.CitiesService.GetSpawnAmount(capital), capital.MinIncrease + 10, capital.MaxIncrease + 10);

			Play(game, "click closeButton");
			// Killing every neutral soldier must set off the input block; both it and the
			// capital's 18 are checked three seconds later.
			foreach (var unit in Services.UnitsService.GetAllUnits(Faction.Neutral)) unit.KillUnits(unit.Count);
			Assert.Contains("inputBlocker", Play(game, "show GameScreen"));
			var after = Play(game, "wait 3", "show");
			Assert.DoesNotContain("inputBlocker", after);
			Assert.Equal(18, Services.UnitsService.GetUnitAt(fields.GetField(1, 3)).Count);
			// Reinforce(40, 50) must set off the trigger that places a power-up on [3,3].
			Services.UnitsService.GetUnitAt(fields.GetField(1, 3)).Reinforce(40, 50);
			Assert.Contains("PowerUpPower(Clone)", Play(game, "show [3,3]"));
		}

		/// <summary>
		/// Ends turns at most six times, until turn 4. The town at [8,3] must then show an upgrade
		/// icon, and no action may have logged "can't execute".
		/// </summary>
		[Fact]
		public void BorderTownsEnemyBlessesItsTownOnItsThirdTurn() {
			using var game = new GameRun(GameRun.TutorialFinished);
			Play(game, "wait 3", "click CampaignButton", "click CampaignSlot(Clone)#3", "wait 3", "click closeButton", "wait 5");
			for (var i = 0; i < 6 && Services.TurnService.TurnCount < 4; i++) Play(game, "click nextButton", "wait 10");
			Assert.Contains("upgradeIcon  sprite", Play(game, "show [8,3]"));
			Assert.DoesNotContain(game.Logs, line => line.Contains("can't execute"));
		}

		/// <summary>
		/// The second tutorial map's PowerUpConsumedTrigger assets are set to exceptFaction in
		/// setup. Red taking the power-up on [1,2] must then leave its unit at 20 and give Red no
		/// power charge.
		/// </summary>
		[Fact]
		public void APowerUpTriggerForAllButOneFactionIgnoresThatFaction() {
			using var game = new GameRun(data => {
				Finished("tutorial-1")(data);
				foreach (var trigger in UnityEngine.Resources.Load<MapModel>("Campaign/Tutorial2").mapTriggers.OfType<PowerUpConsumedTrigger>())
					trigger.exceptFaction = true;
			});
			Play(game, "wait 3", "click closeButton", "wait 2", "click Unit[2,2]", "click [1,2]", "wait 1");
			Assert.Equal(20, Services.UnitsService.GetUnitAt(Services.MapService.GetField(1, 2)).Count);
			Assert.Equal(0, Services.RacesService.GetPowerCharges(Faction.Red));
		}

		[Fact]
		public void BlackboardNumbersReadTheSameInACommaCulture() {
			using var game = new GameRun();
			game.Do("wait 3");
			var culture = CultureInfo.CurrentCulture;
			// de-DE writes 1,5 where the invariant culture writes 1.5; two additions of 1.5 must
			// still compare equal to "3" and greater than "2.5".
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try {
				var add = UnityEngine.ScriptableObject.CreateInstance<ChangeBlackboardNumValue>();
				(add.toSetName, add.toSetvalue) = ("gold", 1.5f);
				add.Execute();
				add.Execute();
				var board = Services.DirectorService.Blackboard;
				Assert.True(board.IsValid(new BBLCondition { toCheckName = "gold", bblOperator = BBLOperator.EqualTo, toCheckAgainst = "3" }));
				Assert.True(board.IsValid(new BBLCondition { toCheckName = "gold", bblOperator = BBLOperator.GreaterThan, toCheckAgainst = "2.5" }));
			} finally {
				// Runs even when an assert fails, so the German culture does not stay set for
				// whatever runs next on this thread.
				CultureInfo.CurrentCulture = culture;
			}
		}

		/// <summary>
		/// On the frozen river a storm comes in turn 2, shows its dialog and marks [4,3] as a
		/// frozen ford. The army on the ford [6,3] must be 6 larger when Blue's last turn starts
		/// than at the turn change before. Granting [5,3] to Red removes unit 21.
		/// </summary>
		[Fact]
		public void FrozenRiverChangesTheFieldSkipsTheTurnAndSpawnsAndRemovesUnits() {
			using var game = new GameRun(Finished("tutorial-1", "tutorial-2", "border-1"));
			var map = Play(game, "wait 3", "click CampaignButton", "click CampaignSlot(Clone)#4", "wait 3", "show");
			Assert.Contains("PowerUpMorale(Clone)", map);
			Assert.Contains("Unit[5,1]", map);
			var fords = new System.Collections.Generic.List<(Faction, int)>();
			var ford = Services.MapService.GetField(6, 3);
			// At each turn change, records the faction now moving and the ford's unit count, or 0
			// when the ford is empty.
			Services.TurnService.OnNextTurn += () => fords.Add((Services.TurnService.Current, Services.UnitsService.FieldIsEmpty(ford) ? 0 : Services.UnitsService.GetUnitAt(ford).Count));
			Play(game, "click closeButton", "wait 5", "click Unit[2,2]", "click [3,2]", "wait 1");

			var storm = Play(game, "click nextButton", "wait 20", "show GameScreen");
			Assert.Contains("A snowstorm!", storm);
			Assert.Contains("countText  \"1\"", storm);
			Assert.Equal(2, Services.TurnService.TurnCount);
			Assert.Contains("\"Frozen ford\"", Play(game, "click closeButton", "show [4,3]"));
			Assert.Equal(Faction.Blue, Services.TurnService.Current);
			Play(game, "wait 20");
			var blue = fords.FindLastIndex(f => f.Item1 == Faction.Blue);
			// If the ford held 2 at the turn change before, it must hold 8 when Blue's turn
			// begins.
			Assert.Equal(fords[blue - 1].Item2 + 6, fords[blue].Item2);
			Assert.Equal((3, Faction.Red), (Services.TurnService.TurnCount, Services.TurnService.Current));
			Assert.Contains(Services.UnitsService.GetAllUnits(), u => u.Id == 21);
			Services.MapService.GrantField(Services.MapService.GetField(5, 3), Faction.Red);
			Assert.DoesNotContain(Services.UnitsService.GetAllUnits(), u => u.Id == 21);
		}

		/// <summary>
		/// Winning the first tutorial map marks it finished and offers the next map. Losing that
		/// next map leaves it unfinished, hides the next-map button and returns to the menu.
		/// </summary>
		[Fact]
		public void WinningACampaignMapFinishesItAndOffersTheNextLosingTheMenu() {
			using var game = new GameRun();
			game.Do("wait 3");
			Services.FactionService.FinishGame(Faction.Red);
			var won = Play(game, "show GameResultsPopup(Clone)");
			Assert.Contains("Victory! The map is finished.", won);
			Assert.Contains("nextMapButton  [button]\n      nextMapText  \"Next map\"", won);
			Assert.True(Services.CampaignService.IsMapFinished(Services.MapService.Model));
			Assert.Contains("Two of your armies", Play(game, "click nextMapButton", "wait 3", "show directoryPopup"));

			Services.FactionService.FinishGame(Faction.Blue);
			var lost = Play(game, "show GameResultsPopup(Clone)");
			Assert.Contains("Defeat! Try this map again.", lost);
			Assert.DoesNotContain("nextMapButton", lost);
			Assert.False(Services.CampaignService.IsMapFinished(Services.MapService.Model));
			Assert.Contains("CampaignButton", Play(game, "click closeButton", "wait 3", "show"));
		}

		/// <summary>
		/// With tutorial-1 finished, the tutorial opens on its second map. Winning it offers no
		/// next map, and the level events carry index 2 before tutorial_complete.
		/// </summary>
		[Fact]
		public void TutorialOpensItsFirstUnfinishedMapAndEndsInTheMenu() {
			using var game = new GameRun(Finished("tutorial-1"));
			Assert.Contains("Two of your armies", Play(game, "wait 3", "show directoryPopup"));
			Services.FactionService.FinishGame(Faction.Red);
			Assert.DoesNotContain("nextMapButton", Play(game, "show GameResultsPopup(Clone)"));
			Assert.Contains("CampaignButton", Play(game, "click closeButton", "wait 3", "show"));
			// Each event becomes its name plus the values of keys ending in "index", so an event
			// without one reads like "tutorial_start " with a trailing space.
			var sent = AnalyticsEvent.Sent.Select(e => e.name + " " + string.Join(",", e.data.Where(p => p.Key.EndsWith("index")).Select(p => p.Value))).ToList();
			Assert.Equal(new[] { "tutorial_start ", "level_start 2", "level_complete 2", "tutorial_step 2", "tutorial_complete " },
				sent.Where(e => e.StartsWith("tutorial") || e.StartsWith("level")));
		}

		/// <summary>
		/// Levels are 1 and 2 in chapter one and 103 and 104 in chapter two. With tutorial-1
		/// finished, both tutorial maps are playable but not chapter two's. A map's next is the
		/// following map in its chapter, or null at a chapter's end. A map in no chapter throws,
		/// and Assert.Throws requires exactly System.Exception.
		/// </summary>
		[Fact]
		public void CampaignRulesNumberLevelsByChapterAndChainMapsWithinIt() {
			using var game = new GameRun(Finished("tutorial-1"));
			game.Do("wait 3");
			var campaign = (CampaignService)Services.CampaignService;
			var chapters = MainController.Instance.Settings.CampaignChapters;
			var maps = chapters.SelectMany(c => c.maps).ToList();
			Assert.Equal(new[] { 1, 2, 103, 104 }, maps.Select(campaign.GetLevelOf));
			Assert.Equal(new[] { true, true, false, false }, maps.Select(campaign.IsMapPlayable));
			Assert.Equal(new[] { maps[1], null, maps[3], null }, maps.Select(campaign.GetNextInChapter));
			Assert.Same(maps[1], campaign.GetFirstUnfinishedMap(chapters[0]));
			Assert.False(campaign.IsChapterFinished(chapters[0]));
			Assert.Throws<System.Exception>(() => campaign.GetChapterOf(new Rendania.Model.MapModel()));
		}
	}
}
