/*
 * Scene component that gathers the game's configuration assets in the inspector and exposes their
 * values through ISettings, grouped by area. Most members forward directly to a field of the
 * matching asset, so a missing asset reference fails only when one of its members is read. A few
 * members add logic: they turn easing choices into functions, delegate random map, power-up and
 * tip choices, and pick race requirements by switch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rendania.AI.Actions;
using Rendania.Model;
using Rendania.ScriptableObjects;
using Rendania.Services;
using Rendania;
using ScriptableObjects.PowerUps;

public class Settings : MonoBehaviour, ISettings {

	#region Map
	/// <summary>
	/// Source of random maps. RandomMapModel returns its model, and GetRandomMap delegates to
	/// MapInfo.GetMap.
	/// </summary>
	public MapInfo mapInfo;
	public MapModel RandomMapModel => mapInfo.model;
	/// <summary>
	/// Ranked and campaign collections; their chapter lists back RankedSeason and CampaignChapters.
	/// </summary>
	public ChaptersCollection rankedMaps;
	public ChaptersCollection campaignMaps;
	public List<Rendania.Model.MapsCollection> RankedSeason => rankedMaps.chapters;
	public List<Rendania.Model.MapsCollection> CampaignChapters => campaignMaps.chapters;

	public RandomMap GetRandomMap() {
		return mapInfo.GetMap();
	}
	#endregion

	#region Units
	/// <summary>
	/// Unit tuning asset; its field initialisers and inspector ranges define the default values.
	/// </summary>
	public UnitInfo unitInfo;
	public int UnitMaxCount => unitInfo.MaxCount;
	public float UnitMoraleImpact => unitInfo.MoraleImpact;
	public float AttackWonEffectTime => unitInfo.AttackWonEffectTime;
	public float AttackLostEffectTime => unitInfo.AttackLostEffectTime;
	public float UnitMovementSpeed => unitInfo.MovementSpeed;
	public float UnitAttackSpeed => unitInfo.AttackSpeed;
	/// <summary>
	/// Each read converts the stored easing choice into a function through Easing.GetEasingFunc, so
	/// the lookup runs on every access.
	/// </summary>
	public Func<float, float> UnitMovementEasingFunc => Easing.GetEasingFunc(unitInfo.MovementEasing);
	public Func<float, float> UnitAttackEasingFunc => Easing.GetEasingFunc(unitInfo.AttackEasing);

	#endregion

	#region cities
	/// <summary>
	/// Minimum and maximum increase values for towns and capitals, forwarded unchanged.
	/// </summary>
	public CityInfo cityInfo;
	public int TownMinIncrease => cityInfo.TownMinIncrease;
	public int TownMaxIncrease => cityInfo.TownMaxIncrease;
	public int CapitalMinIncrease => cityInfo.CapitalMinIncrease;
	public int CapitalMaxIncrease => cityInfo.CapitalMaxIncrease;
	#endregion
	
	#region Morale
	/// <summary>
	/// Morale bounds, the impacts for being attacked, winning an attack and capturing a town or
	/// capital, and the penalty for unused units with the number of turns before it applies.
	/// </summary>
	public Rendania.Model.MoraleInfo moraleInfo;
	public int MinMorale => moraleInfo.MinMorale;
	public int MaxMorale => moraleInfo.MaxMorale;
	public MoraleImpact MoraleImpactAttacked => moraleInfo.Attacked;
	public MoraleImpact MoraleImpactAttackWon => moraleInfo.AttackWon;
	public MoraleImpact MoraleImpactTownCaptured => moraleInfo.TownCaptured;
	public MoraleImpact MoraleImpactCapitalCaptured => moraleInfo.CapitalCaptured;
	public int TurnsToImpactUnusedUnitsMorale => moraleInfo.TurnsToImpactUnusedUnit;
	public int UnusedUnitMoraleImpact => moraleInfo.UnusedUnitImpact;
	#endregion

	#region Powers
	/// <summary>
	/// The powers and difficulty assets are exposed only as public fields, with no forwarding
	/// properties.
	/// </summary>
	public ScriptableObjects.PowersInfo powersInfo;
	#endregion

	#region Camera
	/// <summary>
	/// Camera drag, zoom and movement tuning. CameraAutoZoomEasingFunc converts its stored easing
	/// in the same way as the unit easings.
	/// </summary>
	public CameraInfo cameraInfo;
	public float CameraDragSpeed => cameraInfo.DragSpeed;
	public float CameraDragDeccelerationRate => cameraInfo.DragDeccelerationRate;
	public float CameraZoomedOutPosX => cameraInfo.ZoomedOutPosX;
	public float ManualZoomSpeed => cameraInfo.ManualZoomSpeed;
	public float CameraAutoZoomSpeed => cameraInfo.AutoZoomSpeed;
	public float CameraAutoZoomFlatSpeed => cameraInfo.AutoZoomFlatSpeed;
	public Vector2 CameraMinDistanceToMove => cameraInfo.CameraMinDistanceToMove;
	public Func<float, float> CameraAutoZoomEasingFunc => Easing.GetEasingFunc(cameraInfo.AutoZoomEasingFunc);

	#endregion

	#region Powerups
	/// <summary>
	/// Power-up spawn chance and the minimum and maximum turns between spawns. Picking a random
	/// power-up or one by type is delegated to the asset.
	/// </summary>
	public PowerUpsInfo powerUpsInfo;
	public int PowerUpsChanceToSpawn => powerUpsInfo.ChanceToSpawn;
	public int PowerUpsMinTurnsBetweenSpawns => powerUpsInfo.MinTurnsBetweenSpawns;
	public int PowerUpsMaxTurnsBetweenSpawns => powerUpsInfo.MaxTurnsBetweenSpawns;
	public PowerUpData GetRandomPowerUp() {
		return powerUpsInfo.GetRandomPowerUp();
	}

	public PowerUpData GetPowerUp(PowerUpType type) {
		return powerUpsInfo.GetPowerUp(type);
	}
	#endregion

	#region Difficulty
	public ScriptableObjects.DifficultyInfo difficultyInfo;
	#endregion

	#region CityNames
	/// <summary>
	/// These are properties that return the town and capital name arrays from the names asset.
	/// </summary>
	public CitiesNames citiesNames;
	public string[] GetTownsNames => citiesNames.Towns;
	public string[] GetCapitalNames => citiesNames.Capitals;
	#endregion

	#region Neutrals
	/// <summary>
	/// Neutral spawning limits, chances and distances, forwarded from the neutral race asset.
	/// </summary>
	public NeutralRaceInfo neutralRaceInfo;
	public int MaxNeutralUnits => neutralRaceInfo.MaxNeutralUnits;
	public int MaxNeutralUnitsWholeGame => neutralRaceInfo.MaxNeutralUnitsWholeGame;
	public int MaxNeutralUnitsPerTurn => neutralRaceInfo.MaxNeutralUnitsPerTurn;
	public int MinNeutralUnitsPerTurn => neutralRaceInfo.MinNeutralUnitsPerTurn;
	public float NeutralUnitsSpawnChance => neutralRaceInfo.NeutralUnitsSpawnChance;
	public int MinCapitalDistanceToNeutralSpawn => neutralRaceInfo.MinCapitalDistanceToNeutralSpawn;
	public int MinBasicNeutralUnitSpawn => neutralRaceInfo.MinBasicNeutralUnitSpawn;
	public int MaxBasicNeutralUnitSpawn => neutralRaceInfo.MaxBasicNeutralUnitSpawn;
	public float NeutralSpawnPerTurnMultiplayer => neutralRaceInfo.NeutralSpawnPerTurnMultiplayer;
	#endregion

	#region Faction
	/// <summary>
	/// FactionMember.FactionColor reads these colors; TurnsOrder returns the asset's turn order
	/// list.
	/// </summary>
	public FactionsInfo factionsInfo;

	public Color RedFactionColor => factionsInfo.RedFactionColor;
	public Color GreenFactionColor => factionsInfo.GreenFactionColor;
	public Color BlueFactionColor => factionsInfo.BlueFactionColor;
	public Color MagnetaFactionColor => factionsInfo.MagnetaFactionColor;
	public List<Faction> TurnsOrder => factionsInfo.turnsOrder;

	
	#endregion

	#region AI
	/// <summary>
	/// Default AI behaviours for neutral and player factions; the AIDefault properties return these
	/// same fields.
	/// </summary>
	public AIBehaviour AINeutralBehavior;
	public AIBehaviour AIPlayerBehavior;
	public AIBehaviour AIDefaultPlayer => AIPlayerBehavior;
	public AIBehaviour AIDefaultNeutral => AINeutralBehavior;
	public AIPowers AIPowers;

	/// <summary>
	/// The power analysis for a faction comes from the AIPowers asset, using the given services.
	/// </summary>
	public AIPowerAnalysis GetAIPlayerPowerAnalysis(IServices services, Faction faction) => AIPowers.GetPowerAnalysisFor(services, faction);
	#endregion

	#region Gameplay
	/// <summary>
	/// Base moves, moves per lost player, turn and AI-move delays, and the fast-forward scale.
	/// </summary>
	public GameplayInfo gameplayInfo;
	public int BaseMoves => gameplayInfo.BaseMoves;
	public int MovesPerLostPlayer => gameplayInfo.MovesPerLostPlayer;
	public float NextTurnDelay => gameplayInfo.NextTurnDelay;
	public float BetweenAIMovesDelay => gameplayInfo.BetweenAIMovesDelay;
	public float FastForwardScale => gameplayInfo.FastForwardScale;
	#endregion

	#region Sound
	/// <summary>
	/// Forwards the SoundInfo values; their 0–1 limits are enforced only in that asset's inspector.
	/// </summary>
	public SoundInfo soundInfo;
	public float MusicVolume => soundInfo.MusicVolume;
	public float AmbientVolume => soundInfo.AmbientVolume;
	public float SoundEffectsVolume => soundInfo.SoundEffectsVolume;
	public float CitiesPercentageToChangeMusic => soundInfo.CitiesPercentageToChangeMusic;
	public float GameResultPopupMusicDelay => soundInfo.GameResultPopupMusicDelay;
	public int MinSizeForFightMusic => soundInfo.MinSizeForFightMusic;
	#endregion

	#region Application
	/// <summary>
	/// FrameRate is the fallback MainController uses when no frame rate preference is saved.
	/// </summary>
	public ApplicationInfo applicationInfo;
	public int FrameRate => applicationInfo.FrameRate;
	public bool LogEnabled => applicationInfo.LogEnabled;
	public bool ExternalLogEnabled => applicationInfo.ExternalLogEnabled;
	public bool EditorLogEnabled => applicationInfo.EditorLogEnabled;
	public bool DevelopmentBuild => applicationInfo.DevelopmentBuild;
	public string LogsStorage => applicationInfo.LogsStorage;
	#endregion

	#region Load Screen
	public TipsInfo tipsInfo;
	public string RandomTip {
		get {
			// Picks a random tip on every read.
			return ArrayShuffler.RandomElement(tipsInfo.tips);
		}
	}
	#endregion

	#region Races
	public RacesInfo racesInfo;
	/// <summary>
	/// Only Svarog, Nyja and Veles have requirements. Any other race, including Devana and None,
	/// throws NotImplementedException carrying the race name.
	/// </summary>
	public RaceRequirement GetRequirementFor(Race race) {
		switch (race) {
			case Race.Svarog:
				return racesInfo.svarog;
			case Race.Nyja:
				return racesInfo.nyja;
			case Race.Veles:
				return racesInfo.veles;
			default:
				throw new NotImplementedException(race.ToString());
		}
	}
	#endregion
}
