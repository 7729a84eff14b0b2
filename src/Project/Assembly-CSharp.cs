/*
 * Scores AI power opportunities, runs scripted map actions and fires map triggers, and holds
 * several settings assets. Each AIPower subclass reads cities, units, paths and morale through
 * IServices and returns an AIPowerAnalysis with a value, its MinValueToUse and an optional target
 * field, or null when it finds no target. MapAction subclasses each do one scripted step, such as
 * locking input, spawning or removing units, or using a race power. A MapTriggerModel's Check
 * tests its blackboard condition and its subclass rules, then runs its instant actions, schedules
 * its delayed actions, moves the camera before its camera actions, and reports its triggerId to
 * the director service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Rendania.Services;
using Rendania.Model.Direction;
using Rendania.ScriptableObjects;
using Rendania.Model;

namespace Rendania.AI.Actions {
	[CreateAssetMenu(menuName = "Hex/AI/DevanaPower")]
	public class DevanaPower : AIPower
	{
		/// <summary>
		/// Score added for each unit the power would add; the product is truncated to an int.
		/// </summary>
		public float ValuePerGainedUnit = 0.2f;
		
		/// <summary>
		/// Adds DevanaPowerUnitsGrowth once for every city the faction owns. With 3 owned cities
		/// and a growth of 5, the sum is 15, and 15 × 0.2 = 3. A faction with no cities scores 0
		/// but still gets an analysis, not null.
		/// </summary>
		public override AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction)
		{
			int sum = 0; // Create a sum var to calculate.
			
			foreach ( ICity item in services.CitiesService.Cities )  // Check over cities..
			{
				if ( item.Faction != faction ) { continue; } // Skip cities that don't belong to the faction passed.
					
				sum += services.MapModelService.DevanaPowerUnitsGrowth; // Add the unit growth for each owned city.
			}
			
			// The cast truncates toward zero, so a sum of 4 at 0.2 gives 0, not 0.8. No target
			// field is passed because this power does not aim at a field.
			return new AIPowerAnalysis(( int )(sum * ValuePerGainedUnit), MinValueToUse, null); // Return the ai power.
		}
	}
	
}

namespace Rendania.AI.Actions {
	[CreateAssetMenu(menuName = "Hex/AI/NeutralPower")]
	public class NeutralPower : AIPower
	{
		/// <summary>
		/// Returns null, the same result the other powers give when they find nothing to target.
		/// </summary>
		public override AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction)
		{
			return ( null );
		}
	}

	
}

namespace Rendania.AI.Actions {
	[CreateAssetMenu(menuName = "Hex/AI/NyjaPower")]
	public class NyjaPower : AIPower
	{
		/// <summary>
		/// Score weights: the defender's combat points scale the score, and a flat bonus is added
		/// depending on whether the struck city is a capital.
		/// </summary>
		public float ValuePerCombatPowerEliminated = 0.2f;
		public int ValueForCityExposed = 80;
		public int ValueForCapitalExposed = 120;
		
		/// <summary>
		/// The score is the chosen defender's combat points × ValuePerCombatPowerEliminated plus
		/// the city or capital bonus. A capital held by a defender with 150 combat points gives 150
		/// × 0.2 = 30, plus 120, for 150.
		/// </summary>
		public override AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction)
		{
			var opportunity = BestCityToStrike(services, faction);
			
			if (opportunity == null) { return (null); }
			
			int sum = (int)(opportunity.defender.GetCombatPoints() * ValuePerCombatPowerEliminated);
			sum += opportunity.isCapital ? ValueForCapitalExposed : ValueForCityExposed;
			
			// The target field is the defender's own field, which is the field of the chosen city.
			return new AIPowerAnalysis(sum, MinValueToUse, opportunity.defender.Field); // Return the AI Power opportunity analysis. 
		}
		
		private CityCaputreOpportunity BestCityToStrike(IServices services, Faction faction)  // Basically returns null if no option, in this class.
		{
			// Units of the acting faction, tested below as possible attackers.
			List<IUnit> attackers = services.UnitsService.GetAllUnits(faction);
			
			List<ICity> enemyCities = services.CitiesService.Cities.FindAll((ICity f) => {
				return !(f.Faction == faction); // Returns a list of data which has a condition of not being the same faction as passed.
			});
			
			List<ICity> availableToCapture = new List<ICity>();
			
			for (int i = 0; i < enemyCities.Count; i += 1) {
				// A city counts as reachable when some unused attacker has a path distance to it
				// that is no greater than its Reach. Used units are skipped even when they are in
				// range.
				if (attackers.Any( u => !u.Used && !( services.PathFindingService.Distance(u.Field, enemyCities[i].Field) > u.Reach )) ) {
					availableToCapture.Add(enemyCities[i]);
				} 
			}
			if (availableToCapture.Count == 0) { return (null); }
			
			ICity bestCity = null;
			IUnit strongestDefender = null;
			
			// Among reachable cities, picks the one whose defender has the highest Count. The
			// first defended city seeds the choice, and later ones replace it only on a strictly
			// higher Count, so ties keep the earlier city.
			for (int j = 0; j < availableToCapture.Count; j++) {
				IUnit cityDefender = services.UnitsService.GetUnitAt(availableToCapture[j].Field);
				
				// Undefended cities are never chosen, because the score depends on the defender.
				if (cityDefender == null) { continue; } // Skip iteration and continue to next j of loop.
				if (bestCity == null || cityDefender.Count > strongestDefender.Count ) { // If the count of this position is HIGHER than the current strongest defender..
					bestCity = availableToCapture[j]; // Set the best city to the current loop position.
					strongestDefender = cityDefender; // Set the strongest defender to the unit standing in that city.
				} 
			} 
			
			// Reached when every reachable enemy city is undefended.
			if (bestCity == null) { return (null); } 
			
			// A type test on the city decides which bonus GetPowerOpportunity adds.
			return new CityCaputreOpportunity(strongestDefender, bestCity is Capital); // Whether the city to strike is a CAPITAL CITY, thus TRUE / FALSE.
		}
		
		/// <summary>
		/// Carries the chosen defender and whether its city is a capital from BestCityToStrike to
		/// the scoring code.
		/// </summary>
		public class CityCaputreOpportunity
		{
			public CityCaputreOpportunity(IUnit defender, bool isCapital)
			{
				this.defender = defender;
				this.isCapital = isCapital;
			}
			
			public IUnit defender;
			
			public bool isCapital;
		}
	}
}
namespace Rendania.AI.Actions {
	[CreateAssetMenu(menuName = "Hex/AI/SvarogPower")]
	public class SvarogPower : AIPower
	{
		/// <summary>
		/// Score for each point of morale the power would add across all the faction's units.
		/// </summary>
		public float ValuePerGainedMorale = 30f;
		public override AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction)
		{
			List<IUnit> units = services.UnitsService.GetAllUnits(faction);
			int gainedMorale = 0;
			for (int i = 0; i < units.Count; i = i + 1)
			{
				// Each unit gains at most its headroom to MaxMorale. With MaxMorale 100, a unit at
				// 90 and a growth of 20, it counts 10, not 20, and 10 × 30 = 300 is added to the
				// score.
				gainedMorale += Mathf.Min(services.Controller.Settings.MaxMorale - units[i].Morale, services.MapModelService.SvarogPowerMoraleGrowth);
			}
			return new AIPowerAnalysis((int)(gainedMorale * ValuePerGainedMorale), MinValueToUse, null);
		}
	}
}
namespace Rendania.AI.Actions {
	[CreateAssetMenu(menuName = "Hex/AI/VelesPower")]
	public class VelesPower : AIPower
	{
		public int EnhanceTownValue = 100;
		/// <summary>
		/// Scores a fixed EnhanceTownValue for an owned town that no enemy unit can currently
		/// reach, and returns null when every owned town is within some enemy's reach or the
		/// faction owns none.
		/// </summary>
		public override AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction)
		{
			List<IField> factionsTowns = services.CitiesService.Towns.FindAll((IField t) => t.FactionMember.Faction == faction); // Get all the towns owned by this faction.
			
			List<IUnit> enemyUnits = services.UnitsService.GetAllEnemyUnitsFor(faction); // Get the units that are enemies to the current faction.
			
			ListShuffler.Shuffle<IField>(factionsTowns, null); // Shuffle the towns so the chosen one is random.
			
			IField availableTown = null; // The town no enemy unit can reach.
			// The loop does not stop at a match. It keeps overwriting availableTown, so the last
			// unreachable town in shuffled order is the one returned.
			for (int i = 0; i < factionsTowns.Count; i += 1) {
				if (!enemyUnits.Any((IUnit u) => services.PathFindingService.Distance(u.Field, factionsTowns[i]) <= u.Reach)) { // No enemy can reach this town.
					availableTown = factionsTowns[i];
				}
			}
			
			if (availableTown == null) { return null; } // If no available towns, return null, to stop the class here.
		
			return new AIPowerAnalysis(EnhanceTownValue, MinValueToUse, availableTown); // Return the available town.
		}
	}	
}
namespace Rendania.Model {
	/// <summary>
	/// Application-wide logging and frame-rate settings, kept as an asset and created from the
	/// asset menu path above.
	/// </summary>
	[CreateAssetMenu(menuName = "Hex/Settings/Application Info")]
	public class ApplicationInfo : ScriptableObject
	{
		[Header("LOGS")]
		public bool LogEnabled = true; 
		public bool ExternalLogEnabled = true;
		public bool EditorLogEnabled = true;
		public bool DevelopmentBuild;
		public string LogsStorage;
		public int FrameRate = 30;
	}
	/// <summary>
	/// Settings for automated test games, kept as an asset: difficulty, race, time scale, camera,
	/// looping, seed and map mode.
	/// </summary>
	[CreateAssetMenu(menuName = "Hex/Settings/Automated Tests Info")]
	public class AutomatedTestsInfo : ScriptableObject
	{
		public Difficulty difficulty;
		public Race race;
		public float timeScale;
		public bool cameraEnabled;
		public bool loopGames;
		public int seed;
		public bool randomMap;
	}
}
namespace Rendania.ScriptableObjects {
	/// <summary>
	/// Camera drag, zoom and easing tuning values, stored as an asset.
	/// </summary>
	[CreateAssetMenu(menuName = "Hex/Settings/CameraInfo")]
	public class CameraInfo : ScriptableObject
	{
		public EasingFunc AutoZoomEasingFunc;
		public float DragSpeed = 6f;
		public float DragDeccelerationRate = 5f;
		public float ManualZoomSpeed = 0.001f;
		public float AutoZoomSpeed = 35f;
		public float AutoZoomFlatSpeed = 10f;
		public Vector2 CameraMinDistanceToMove = new Vector2(2f, 1f);
		public float ZoomedOutPosX = 10f;
	}
}

/// <summary>
/// Name pools for capitals and towns, kept as a project asset.
/// </summary>
[CreateAssetMenu(menuName = "Hex/CitiesNames")]
public class CitiesNames : ScriptableObject
{
	public string[] Capitals;
	public string[] Towns;
}
/// <summary>
/// Minimum and maximum increase values for towns and capitals, stored as an asset.
/// </summary>
[CreateAssetMenu(menuName = "Hex/Settings/CityInfo")] 
public class CityInfo : ScriptableObject
{
	public int TownMinIncrease = 8;
	public int TownMaxIncrease = 16;
	public int CapitalMinIncrease = 10;
	public int CapitalMaxIncrease = 20;
}
namespace ScriptableObjects {
	/// <summary>
	/// Per-difficulty multipliers for AI unit spawning and AI mistake chances.
	/// </summary>
	[CreateAssetMenu(menuName = "Hex/Settings/DifficultyInfo")]
	public class DifficultyInfo : ScriptableObject
	{
		public float AIUnitsSpawnEasy = 0.8f;
		public float AIUnitsSpawnMedium = 1f;
		public float AIUnitsSpawnHard = 1.2f;
		public float AIMistakeChanceEasy = 0.2f;
		/// <summary>
		/// Medium and Hard mistake chances have no initializer, so they stay 0 unless set on the
		/// asset.
		/// </summary>
		public float AIMistakeChanceMedium;
		public float AIMistakeChanceHard;
	}
}
namespace Rendania.Model.Direction {
	/// <summary>
	/// Locks the UI elements selected in its inputLock. ShowGoalsPopupAction and ShowPopupAction
	/// extend it, so they lock input first.
	/// </summary>
	public class BlockInputAction : MapAction
	{
		public InputLock inputLock;
		public override void Execute()
		{
			Log.Info("Execute: BlockInputAction");
			this.inputLock.Lock();
		}
	}
	
	/// <summary>
	/// Flags choosing which UI elements Lock and Release touch. The DirectorService is passed to
	/// every Lock and Release call, so the same flags must be set on both for a lock to be undone.
	/// </summary>
	[Serializable]
	public class InputLock
	{
		public bool map = true; // Inputs true by default.
		public bool powerButton = true;
		public bool nextTurn = true;
		public bool goalsButton = true;
		
		/// <summary>
		/// Resolved through the MainController singleton on every access, so an InputLock needs no
		/// reference of its own and works once the controller instance exists.
		/// </summary>
		protected IController Controller
		{
			get
			{
				return MainController.Instance;
			}
		}
		
		protected IServices Services
		{
			get
			{
				return this.Controller.Services;
			}
		}
		/// <summary>
		/// Each flag set to true locks one element, and flags set to false leave their elements
		/// untouched.
		/// </summary>
		public void Lock()
		{
			if (this.map)
			{
				this.Controller.GameCanvas.inputBlocker.Lock(this.Services.DirectorService);
			}
			if (this.powerButton)
			{
				this.Controller.GameCanvas.powerButton.Lock(this.Services.DirectorService);
			}
			if (this.nextTurn)
			{
				this.Controller.GameCanvas.nextTurnButton.Lock(this.Services.DirectorService);
			}
			if(this.goalsButton) 
				{this.Controller.GameCanvas.goalsButton.Lock(this.Services.DirectorService);}
			
			
		}
		/// <summary>
		/// Mirrors Lock flag for flag. ReleaseInputAction calls it with its own InputLock, so that
		/// lock's flags must match the one that was locked.
		/// </summary>
		public void Release()
		{
			if (this.map)
			{
				this.Controller.GameCanvas.inputBlocker.Release(this.Services.DirectorService);
			}
			if (this.powerButton)
			{
				this.Controller.GameCanvas.powerButton.Release(this.Services.DirectorService);
			}
			if (this.nextTurn)
			{
				this.Controller.GameCanvas.nextTurnButton.Release(this.Services.DirectorService);
			}
			
			if(this.goalsButton) 
			{this.Controller.GameCanvas.goalsButton.Release(this.Services.DirectorService);}
		}
	}
	/// <summary>
	/// Locks the turn service with the DirectorService as the argument. ResumeTurnAction releases
	/// it with the same argument.
	/// </summary>
	public class BlockTurnAction : MapAction
	{
		public override void Execute()
		{
			Log.Info("Execute: Block Turn Action");
			this.Services.TurnService.Lock(this.Services.DirectorService);
		}
	}
	public class ChangeBlackboardNumValue : MapAction
	{
		public string toSetName;
		
		[Header("Wartość O JAKĄ zostanie zmieniona wartość z BB")]
		public float toSetvalue;
		public override void Execute()
		{
			Log.Info("Execute: ChangeBlackboardNumValue");
			// The value is formatted with the invariant culture, so 1.5 is sent as "1.5" on every
			// system locale, never as "1,5".
			this.Services.DirectorService.Blackboard.ChangeNumberValue(this.toSetName, this.toSetvalue.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
	public class ChangeCitySpawn : MapAction
	{
		public CitySpawnChange spawnChange;
		public override void Execute()
		{
			this.Services.CitiesService.ChangeSpawn(this.spawnChange);
		}
	}
	public class ChangeFieldAction : MapAction
	{
		public Vector2Int field;
		
		[Header("Zaznacz jeśli zmieniasz pole na górę!")]
		public bool destroyUnitOnField;
		public FieldModelChange change;
		public override void Execute()
		{
			IField field = this.Services.MapService.Map.GetField(this.field.x, this.field.y);
			// The field is cleared first, when requested, so that Change runs on a field with no
			// unit on it.
			this.CheckField(field);
			field.Change(this.change);
		}
		/// <summary>
		/// Removes the unit only when destroyUnitOnField is set and the field is occupied, and logs
		/// a warning naming the removed unit.
		/// </summary>
		private void CheckField(IField toChange)
		{
			if (!this.destroyUnitOnField)
			{
				return;
			}
			if (this.Services.UnitsService.FieldIsEmpty(toChange))
			{
				return;
			}
			IUnit unitAt = this.Services.UnitsService.GetUnitAt(toChange);
			Log.Warning(string.Format("Action {0} was forced to remove {1} in order to change {2}!", this.displayName, unitAt, toChange));
			unitAt.Remove();
		}
	}
	public class ChargePowerAction : MapAction
	{
		public int chargesToAdd;
		public bool current;
		public Faction faction;
		
		public override void Execute()
		{
			// Adds one charge per pass, so a chargesToAdd of 0 or less adds nothing. The faction
			// is resolved again on each pass.
			for (int i = 0; i < this.chargesToAdd; i++)
			{
				this.Services.RacesService.AddPowerChage(this.GetFaction());
			}
		}
		
		private Faction GetFaction()
		{
			// With current set, the faction whose turn it is overrides the configured faction.
			return (!this.current) ? this.faction : this.Services.TurnService.Current;
		}
	}
	public class CreateUnitsSpawnerAction : SpawnUnitAction
	{
		[Header("SPAWNER MODEL")]
		public UnitsSpawnerModel spawnerModel;
		public override void Execute()
		{
			// Spawns nothing now. It registers a spawner with the model and hands over Spawn as
			// the callback, so every unit field inherited from SpawnUnitAction applies to each
			// spawn.
			this.Services.DirectorService.UnitsSpawner.CreateSpawner(this.spawnerModel, new Action(base.Spawn));
		}
	}
	/// <summary>
	/// Timing and condition settings for a spawner made by CreateUnitsSpawnerAction.
	/// </summary>
	[Serializable]
	public class UnitsSpawnerModel
	{
		[Tooltip("w trakcie kogo tury ma zadziałać spawner")]
		public Faction factionsTurn;
		
		[Tooltip("ile tur ma minąć zanim pojawi się pierwsza jednostka, liczona od czasu odpalenia akcji")]
		public int initialTurnsDelay;
		
		[Tooltip("ile tur ma minąć między pierwotnym spawnem, a kolejnymi")]
		public int turnsInterval;
		
		[Tooltip("opcjonalny, dodatkowy warunek BBL")]
		public BBLCondition[] BBLConditions;
		
		[Tooltip("opcjonalne ID spawnera potrzebne do jego wstrzymania")]
		public int spawnerId = -1;
	}
	public class FinishGameAction : MapAction
	{
		public bool current;
		public Faction faction;
		
		public override void Execute()
		{
			// The local faction shadows the field: current picks the faction whose turn it is, and
			// otherwise the configured faction is used.
			Faction faction = (!this.current) ? this.faction : this.Services.TurnService.Current;
			this.Services.FactionService.FinishGame(faction);
		}
	}
	public class FinishTurnAction : MapAction
	{
		public bool onlyFaction;
		public bool excecptFaction;
		public Faction faction = Faction.None;
		public override void Execute()
		{
			// Finishes the turn when neither filter is set, when onlyFaction is set and the
			// configured faction is current, or when excecptFaction is set and it is not. With
			// both flags set, one of the last two checks always holds.
			if (this.AnyFaction() || this.OnlyFaction() || this.ExceptFaction())
			{
				this.Services.TurnService.FinishTurn();
			}
		}
		private bool AnyFaction()
		{
			return !this.onlyFaction && !this.excecptFaction;
		}
		private bool OnlyFaction()
		{
			return this.onlyFaction && this.Services.TurnService.Current == this.faction;
		}
		private bool ExceptFaction()
		{
			return this.excecptFaction && !(this.Services.TurnService.Current == this.faction);
		}
	}
	public class FreezeGame : MapAction
	{
		public override void Execute()
		{
			// A time scale of 0 stops everything driven by scaled time until ResumeGame sets it
			// back to 1.
			Time.timeScale = 0f;
		}
	}
	public class HideUIArrowAction : MapAction
	{
		public override void Execute()
		{
			this.Controller.GameCanvas.uiArrow.Hide();
		}
	}
	public class HideWorldArrowAction : MapAction
	{
		public override void Execute()
		{
			this.Controller.MapView.arrow.Hide();
		}
	}
	public class ReleaseInputAction : MapAction
	{
		public InputLock inputLock;
		public override void Execute()
		{
			Log.Info("Execute: ReleaseInputAction");
			this.inputLock.Release();
		}
	}
	public class RemoveUnitAction : MapAction
	{
		public bool byField;
		public Vector2Int[] fields;
		public bool byId;
		public int[] ids;
		public override void Execute()
		{
			// Both modes can run in one execution, fields first and then ids.
			if (this.byField)
			{
				this.RemoveByFields();
			}
			if (this.byId)
			{
				this.RemoveById();
			}
		}
		private void RemoveByFields()
		{
			for (int i = 0; i < this.fields.Length; i++)
			{
				Vector2Int field = this.fields[i];
				// Empty fields are skipped, so RemoveUnit only runs where a unit is present.
				if (!this.Services.UnitsService.FieldIsEmpty(this.Services.MapService.GetField(field)))
				{
					this.RemoveUnit(field);
				}
			}
		}
		private void RemoveById()
		{
			List<IUnit> allUnits = this.Services.UnitsService.GetAllUnits();
			List<IUnit> toRemove = new List<IUnit>();
			foreach (IUnit unit in allUnits)
			{
				if (this.ids.Contains(unit.Id))
				{
					toRemove.Add(unit);
				}
			}
			// Removal happens in a second pass, after the scan of allUnits has finished.
			foreach (IUnit unit in toRemove)
			{
				unit.Remove();
			}
		}
		private void RemoveUnit(Vector2Int field)
		{
			// Relies on the occupancy check done by RemoveByFields before it is called.
			this.Services.UnitsService.GetUnitAt(this.Services.MapService.GetField(field)).Remove();
		}
	}
	public class ResumeAIAction : MapAction
	{
		public override void Execute()
		{
			this.Services.AIService.ResumeExecution();
		}
	}
	public class ResumeGame : MapAction
	{
		public override void Execute()
		{
			Time.timeScale = 1f;
		}
	}
	public class ResumeTurnAction : MapAction
	{
		public override void Execute()
		{
			Log.Info("Execute: Resume Turn Action");
			this.Services.TurnService.Release(this.Services.DirectorService);
		}
	}
	public class SetBlackboardValue : MapAction
	{
		public string toSetName;
		public string toSetvalue;
		
		public override void Execute()
		{
			Log.Info("Execute: BlockInputAction");
			this.Services.DirectorService.Blackboard.SetValue(this.toSetName, this.toSetvalue);
		}
	}
	public class ShowGoalsPopupAction : BlockInputAction
	{
		public string popupId;
		public GoalModel[] goalsChanges;
		public float hideAfter = -1f;
		public override void Execute()
		{
			// Locks input through the base action before showing the popup, and passes the same
			// inputLock to the goals service.
			base.Execute();
			this.Services.GoalsService.ShowGoalsPopup(this.popupId, this.hideAfter, this.goalsChanges, this.inputLock);
		}
	}
	public class ShowPopupAction : BlockInputAction
	{
		public string id;
		public SpeakerModel speaker;
		[Translatable]
		public string text = "Dialogs/";
		public override void Execute()
		{
			// Locks input first, then shows the dialog with the speaker's name and sprite. The
			// speaker must be assigned.
			base.Execute();
			this.Services.DirectoryPopupService.ShowDirectoryService(this.id, this.text, this.speaker.speakerName, this.speaker.speakerSprite, this.inputLock);
		}
	}
	public class ShowUIArrowAction : MapAction
	{
		public UIArrowCommand parameters;
		public override void Execute()
		{
			this.Controller.GameCanvas.uiArrow.Show(this.parameters);
		}
	}
	[Serializable]
	public class UIArrowCommand
	{
		public Vector2 position;
		public float rotation;
		public AnchorPresets anchor = AnchorPresets.MiddleCenter;
		public float hideAfter = -1f;
	}
	public class ShowWorldArrowAction : MapAction
	{
		public WorldArrowCommand parameters;
		public override void Execute()
		{
			this.Controller.MapView.arrow.Show(this.parameters);
		}
	}
	[Serializable]
	public class WorldArrowCommand
	{
		public Vector2Int field;
		public Vector3 offset;
		public float rotation;
		public float hideAfter = -1f;
	}
	public class SpawnPowerUpAction : MapAction
	{
		public global::ScriptableObjects.PowerUps.PowerUpType type;
		public Vector2Int field;
		public bool dontSpawnOnUnit;
		public bool destroyUnitOnField;
		public override void Execute()
		{
			IField field = this.Services.MapService.Map.GetField(this.field.x, this.field.y);
			// The power-up is spawned only when CheckField allows it, and CheckField may first
			// remove a unit.
			if (!this.CheckField(field))
			{
				return;
			}
			this.Services.PowerUpsService.SpawnPowerUp(this.type, field);
		}
		/// <summary>
		/// Checks in order: an empty field is allowed; dontSpawnOnUnit refuses any occupied field,
		/// even when destroyUnitOnField is set; otherwise the occupant is removed only when
		/// destroyUnitOnField is set, and the spawn is refused with a warning when it is not.
		/// </summary>
		private bool CheckField(IField toSpawn)
		{
			if (this.Services.UnitsService.FieldIsEmpty(toSpawn))
			{
				return true;
			}
			if (this.dontSpawnOnUnit)
			{
				return false;
			}
			if (!this.destroyUnitOnField)
			{
				Log.Warning(string.Format("Action {0} can't spawn new powerup! {1} is occupied", this.displayName, toSpawn));
				return false;
			}
			IUnit unitAt = this.Services.UnitsService.GetUnitAt(toSpawn);
			Log.Warning(string.Format("Action {0} was forced to remove {1} in order spawn new powerup! {2} is occupied", this.displayName, unitAt, toSpawn));
			unitAt.Remove();
			return true;
		}
	}
	public class SpawnUnitAction : MapAction
	{
		[Header("UNIT MODEL")]
		public Faction faction;
		public Vector2Int field;
		public Vector2Int[] patrolPath;
		public Rendania.AI.Actions.AIBehaviour AIBehaviour;
		public Unit customPrefab;
		public int count;
		public bool allowReinforcement;
		public bool destroyUnitOnField;
		public int id = -1;
		public override void Execute()
		{
			this.Spawn();
		}
		/// <summary>
		/// Shared by Execute and by the spawner callback. It builds the setup command from this
		/// action's fields and uses the race of the configured faction.
		/// </summary>
		protected void Spawn()
		{
			IField field = this.Services.MapService.Map.GetField(this.field.x, this.field.y);
			if (!this.CheckField(field))
			{
				return;
			}
			this.Services.UnitsPoolService.LoadUnit(new UnitSetupCommand(this.id, this.count, this.patrolPath, field, this.faction, this.AIBehaviour), this.Services.RacesService.GetRace(this.faction), this.customPrefab);
		}
		/// <summary>
		/// An occupied field is handled in order. A same-faction occupant with allowReinforcement
		/// is reinforced by count, and no new unit is made. Without destroyUnitOnField the spawn is
		/// refused. Otherwise the occupant is removed and the spawn goes ahead. An enemy occupant
		/// is never reinforced.
		/// </summary>
		protected bool CheckField(IField toSpawn)
		{
			if (this.Services.UnitsService.FieldIsEmpty(toSpawn))
			{
				return true;
			}
			IUnit unitAt = this.Services.UnitsService.GetUnitAt(toSpawn);
			if (this.allowReinforcement && unitAt.FactionMember.Faction == this.faction)
			{
				Log.Warning(string.Format("Action {0} reinforcing {1} instead of spawning new unit.", this.displayName, unitAt));
				unitAt.Reinforce(this.count, this.count);
				return false;
			}
			if (!this.destroyUnitOnField)
			{
				Log.Warning(string.Format("Action {0} can't spawn new unit! {1} is occupied.", this.displayName, toSpawn));
				return false;
			}
			Log.Warning(string.Format("Action {0} was forced to remove {1} in order spawn new unit! {2} is occupied.", this.displayName, unitAt, toSpawn));
			unitAt.Remove();
			return true;
		}
	}
	public class StopAIAction : MapAction
	{
		public override void Execute()
		{
			this.Services.AIService.StopExecution();
		}
	}
	public class UsePowerAction : MapAction
	{
		
		[Header("Dodaj ładunek przed użyciem")]
		public bool addCharge;
		
		[Header("Dodaj ładunek jeśli obecnie żadnych nie ma")]
		public bool ensureCharge = true;
		
		[Header("Pole używane do mocy Velesa i Nyji")]
		public Vector2Int field;
		public override void Execute()
		{
			this.ExecuteFor(this.Services.TurnService.Current);
		}
		private void ExecuteFor(Faction faction)
		{
			if (!this.ValidateCharges(faction))
			{
				Log.Info(string.Format("Action {0} won't execute, {1} does not have any charges!", this.displayName, faction));
				return;
			}
			this.UsePowerFor(this.Services.RacesService.GetRace(faction));
		}
		
		/// <summary>
		/// addCharge always adds a charge and passes. ensureCharge adds one only when the faction
		/// has 0. Otherwise the existing count must be above 0. With ensureCharge set and 2
		/// charges, nothing is added and the check passes.
		/// </summary>
		private bool ValidateCharges(Faction faction)
		{
			if (this.addCharge)
			{
				this.Services.RacesService.AddPowerChage(faction);
				return true;
			}
			if (this.ensureCharge && this.Services.RacesService.GetPowerCharges(faction) == 0)
			{
				this.Services.RacesService.AddPowerChage(faction);
				return true;
			}
			return this.Services.RacesService.GetPowerCharges(faction) > 0;
		}
		
		private void UsePowerFor(Race race)
		{
			// Svarog and Devana need no target. Nyja targets the unit on the configured field, and
			// Veles targets the configured field itself. The callbacks passed are empty.
			switch (race)
			{
			case Race.Svarog:
				this.Services.RacesService.PowersManager.UseSvarogPower(delegate
				{
				});
				return;
			case Race.Devana:
				this.Services.RacesService.PowersManager.UseDevanaPower(delegate
				{
				});
				return;
			case Race.Nyja:
				this.UseNyjaPower(this.Services.MapService.GetField(this.field));
				return;
			case Race.Veles:
				this.UseVelesPower(this.Services.MapService.GetField(this.field));
				return;
			default:
				// Any other race value throws instead of doing nothing.
				throw new ArgumentOutOfRangeException("race", race.ToString());
			}
		}
		private void UseNyjaPower(IField field)
		{
			// Nyja's power needs a unit on the configured field. An empty field logs an error and
			// the power is not used, though a charge may already have been added.
			if (this.Services.UnitsService.FieldIsEmpty(field))
			{
				Log.Error(string.Format("{0} can't execute Nyja's power, {1} is empty!", this, field));
				return;
			}
			this.Services.RacesService.PowersManager.UseNyjaPower(delegate
			{
			}, this.Services.UnitsService.GetUnitAt(field));
		}
		
		private void UseVelesPower(IField field)
		{
			// Veles's power needs a town field. Any other field type logs an error and the power
			// is not used.
			if (!field.IsTown())
			{
				Log.Error(string.Format("{0} can't execute Veles's power, {1} is {2}. That is not supported!", this, field, field.Type));
				return;
			}
			this.Services.RacesService.PowersManager.UseVelesPower(delegate
			{
			}, field);
		}
	}
	/// <summary>
	/// Base for every scripted step. A trigger runs subclasses by calling Execute.
	/// </summary>
	public abstract class MapAction : SO
	{
		[Header("Do naszego użytku (opcjonalne)")]
		public string displayName;
		public abstract void Execute();
		
		/// <summary>
		/// Used wherever an action itself is formatted into a log message, such as in
		/// UseNyjaPower's errors.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Action {0}", this.displayName);
		}
	}
	/// <summary>
	/// Base for scripted triggers. The action arrays must be non-null, because their Length is read
	/// on every Execute and StopExecution.
	/// </summary>
	public abstract class MapTriggerModel : SO
	{
		[Header("BLACKBOARD LANGUAGE CONDITION")]
		public BBLCondition[] BBLConditions;
		
		public MapTriggerType type;
		public bool oneTime;
		public MapAction[] instantActions;
		public MapAction[] delayedActions;
		public MapAction[] cameraActions;
		public float delay;
		public Vector2Int fieldToShow;
		public string displayName;
		
		public int triggerId = -1;
		
		protected virtual bool ShouldTrigger()
		{
			return this.ValidateBBLCondition();
		}
		private bool ValidateBBLCondition()
		{
			// An empty condition array always passes. Otherwise only the first condition is
			// checked, and any further entries are ignored.
			return this.BBLConditions.Length == 0 || this.Services.DirectorService.Blackboard.IsValid(this.BBLConditions[0]);
		}
		/// <summary>
		/// Entry point for trigger checks. Subclasses add their rules by overriding ShouldTrigger
		/// and combining them with the base result.
		/// </summary>
		public void Check()
		{
			if (this.ShouldTrigger())
			{
				this.Execute();
			}
		}
		/// <summary>
		/// Instant actions run synchronously, delayed actions are scheduled after delay, and camera
		/// actions wait until the camera reaches fieldToShow. Unregistering a one-time trigger and
		/// informing the director then happen right away, before the delayed and camera actions
		/// have run.
		/// </summary>
		protected void Execute()
		{
			Log.Info(string.Format("Execute trigger [{0}] : {1}", this.triggerId, this.displayName));
			this.InstantActions();
			this.DelayedActions();
			this.CameraActions();
			if (this.oneTime)
			{
				this.Unregister();
			}
			this.InformDirector();
		}
		/// <summary>
		/// Cancels the scheduled delayed actions. A newly made delegate still matches the one
		/// scheduled in DelayedActions, because delegates compare equal by target and method.
		/// </summary>
		public void StopExecution()
		{
			if (this.delayedActions.Length != 0)
			{
				this.Services.AsynchService.StopExecution(new Action(this.CallDelayedActions));
			}
		}
		private void InstantActions()
		{
			for (int i = 0; i < this.instantActions.Length; i++)
			{
				this.instantActions[i].Execute();
			}
		}
		private void DelayedActions()
		{
			if (this.delayedActions.Length != 0)
			{
				this.Services.AsynchService.ExecuteAfter(new Action(this.CallDelayedActions), this.delay);
			}
		}
		private void CallDelayedActions()
		{
			for (int i = 0; i < this.delayedActions.Length; i++)
			{
				this.delayedActions[i].Execute();
			}
		}
		private void CameraActions()
		{
			if (this.cameraActions.Length != 0)
			{
				// Camera actions run only from the camera-move callback, so they follow the move
				// to fieldToShow.
				this.Services.GamePlayService.MoveCameraToPlaneVector(this.GetFieldPosition(), new Action(this.CallCameraActions));
			}
		}
		private void CallCameraActions()
		{
			for (int i = 0; i < this.cameraActions.Length; i++)
			{
				this.cameraActions[i].Execute();
			}
		}
		private Vector3 GetFieldPosition()
		{
			return this.Services.MapService.Map.GetField(this.fieldToShow.x, this.fieldToShow.y).Postion;
		}
		public void Unregister()
		{
			this.Services.DirectorService.Unregister(this.type, this);
		}
		private void InformDirector()
		{
			this.Services.DirectorService.TriggerExecuted(this.triggerId);
		}
	}
	/// <summary>
	/// Compares trigger types by value and hashes each to its integer value, for collections keyed
	/// by MapTriggerType.
	/// </summary>
	public struct MapTriggerComparer : IEqualityComparer<MapTriggerType>
	{
		public bool Equals(MapTriggerType x, MapTriggerType y)
		{
			return x == y;
		}
		
		public int GetHashCode(MapTriggerType obj)
		{
			return (int)obj;
		}
	}
	[CreateAssetMenu(menuName = "Hex/Speaker")]
	public class SpeakerModel : SO
	{
		public Sprite speakerSprite;
		[Translatable]
		public string speakerName = "Characters/";
	}
	/// <summary>
	/// Fires when the last unit of a faction has been killed.
	/// </summary>
	public class AllUnitsKilledTrigger : MapTriggerModel
	{
		public Faction faction;
		/// <summary>
		/// Requires the base blackboard condition, a last killed unit from this faction, and no
		/// units of the faction left, checked in that order.
		/// </summary>
		protected override bool ShouldTrigger()
		{
			return base.ShouldTrigger() && this.LastKilledFromFaction() && this.NoUnitsLeft();
		}
		
		/// <summary>
		/// If last unit of this faction was killed
		/// </summary>
		private bool LastKilledFromFaction()
		{
			return this.Services.UnitsService.LastKilled.faction == this.faction;
		}
		
		/// <summary>
		/// If no unit of this faction is left on map
		/// </summary>
		private bool NoUnitsLeft()
		{
			return this.Services.UnitsService.CountUnits(this.faction) == 0;
		}
	}
	
	/// <summary>
	/// Pairs a dead unit's id with the faction it belonged to.
	/// </summary>
	public class UnitDeath
	{
		public UnitDeath(int unitId, Faction faction)
		{
			this.unitId = unitId;
			this.faction = faction;
		}
		
		public int unitId;
		public Faction faction;
	}
	
	/// <summary>
	/// Fires when fields are taken over by a faction.
	/// </summary>
	public class FieldTakenTrigger : MapTriggerModel
	{
		public Vector2Int[] fields;
		
		public bool allFields;
		
		public Faction attacker;
		
		public bool exceptAttacker;
		/// <summary>
		/// Fires on the most recent field transfer. The receiving faction must match the attacker
		/// rule, and the field must match the configured fields.
		/// </summary>
		protected override bool ShouldTrigger()
		{
			if (!base.ShouldTrigger())
			{
				return false;
			} 
			FieldTransfer lastTransfer = this.Services.MapService.LastTransfer;
			// The transfer's to faction is the one that took the field, and x and y give that
			// field's coordinates.
			return this.AttackerMatch(lastTransfer.to) && this.FieldsMatch(lastTransfer.x, lastTransfer.y);
		}
		private bool AttackerMatch(Faction attackedBy)
		{
			return (!this.exceptAttacker) ? (attackedBy == this.attacker) : (attackedBy != this.attacker);
		}
		private bool FieldsMatch(int x, int y)
		{
			// With allFields set, the taken field must be listed and every listed field must share
			// one owner that passes the attacker rule. For fields (1,1) and (2,1) and attacker A,
			// taking (2,1) fires only if A also owns (1,1).
			return (!this.allFields) ? this.Contains(x, y) : (this.Contains(x, y) && this.AllFieldsUnderControll());
		}
		private bool AllFieldsUnderControll()
		{
			// Reading fields[0] cannot fail here, because Contains has already matched a field, so
			// the array holds at least one entry.
			Faction owner = this.GetOwner(this.fields[0]);
			if (!this.AttackerMatch(owner))
			{
				return false;
			}
			for (int i = 1; i < this.fields.Length; i++)
			{
				if (this.GetOwner(this.fields[i]) != owner)
				{
					return false;
				}
			}
			return true;
		}
		private bool Contains(int x, int y)
		{
			for (int i = 0; i < this.fields.Length; i++)
			{
				if (this.fields[i].x == x && this.fields[i].y == y)
				{
					return true;
				}
			}
			return false;
		}
		private Faction GetOwner(Vector2Int field)
		{
			return this.Services.MapService.Map.GetField(field.x, field.y).FactionMember.Faction;
		}
	}
	[CreateAssetMenu(menuName = "Hex/Direction/NewTurnTriggerModel")]
	public class NewTurnTrigger : MapTriggerModel
	{
		public int turn;
		public Faction faction;
		
		[Header("Will trigger every turn this faction takes turn")]
		public bool anyTurn;
		/// <summary>
		/// With anyTurn set, it fires on every turn of the faction. Otherwise it fires only when
		/// TurnCount equals turn and it is that faction's turn, so turn 3 with faction X fires
		/// once, on X's third turn count.
		/// </summary>
		protected override bool ShouldTrigger()
		{
			return base.ShouldTrigger() && (this.AnyTurn() || this.ThisTurn());
		}
		
		private bool AnyTurn()
		{
			return this.anyTurn && this.Services.TurnService.Current == this.faction;
		}
		private bool ThisTurn()
		{
			return this.Services.TurnService.TurnCount == this.turn && this.Services.TurnService.Current == this.faction;
		}
	}
	public class PopupClosedTrigger : MapTriggerModel
	{
		public string id;
		protected override bool ShouldTrigger()
		{
			// Fires when the most recently closed popup's id equals this trigger's id, using
			// ordinal string equality.
			return base.ShouldTrigger() && this.id == this.Services.DirectoryPopupService.LastClosed;
		}
	}
}
