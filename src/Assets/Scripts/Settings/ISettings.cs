/*
 * Gathers the game's tuning values behind one interface: maps and campaigns, unit speed and
 * morale, city growth, camera motion, power-ups, city names, neutral spawning, faction colours and
 * turn order, AI behaviours, turn pacing, audio, logging and frame rate. A few members are methods
 * that pick a random map or power-up, look up a power-up by type, build an AI power analysis or
 * give a race's requirement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rendania.AI.Actions;
using Rendania.Model;
using Rendania.Services;
using ScriptableObjects.PowerUps;

public interface ISettings {
	MapModel RandomMapModel { get; }
	List<Rendania.Model.MapsCollection> RankedSeason { get; }
	List<Rendania.Model.MapsCollection> CampaignChapters { get; }
	RandomMap GetRandomMap();

	int UnitMaxCount { get; }
	float UnitMoraleImpact { get; }
	float AttackWonEffectTime { get; }
	float AttackLostEffectTime { get; }
	float UnitMovementSpeed { get; }
	float UnitAttackSpeed { get; }
	Func<float, float> UnitMovementEasingFunc { get; }
	Func<float, float> UnitAttackEasingFunc { get; }

	int TownMinIncrease { get; }
	int TownMaxIncrease { get; }
	int CapitalMinIncrease { get; }
	int CapitalMaxIncrease { get; }

	int MinMorale { get; }
	int MaxMorale { get; }
	MoraleImpact MoraleImpactAttacked { get; }
	MoraleImpact MoraleImpactAttackWon { get; }
	MoraleImpact MoraleImpactTownCaptured { get; }
	MoraleImpact MoraleImpactCapitalCaptured { get; }
	int TurnsToImpactUnusedUnitsMorale { get; }
	int UnusedUnitMoraleImpact { get; }

	float CameraDragSpeed { get; }
	float CameraDragDeccelerationRate { get; }
	float CameraZoomedOutPosX { get; }
	float ManualZoomSpeed { get; }
	float CameraAutoZoomSpeed { get; }
	float CameraAutoZoomFlatSpeed { get; }
	Vector2 CameraMinDistanceToMove { get; }
	Func<float, float> CameraAutoZoomEasingFunc { get; }

	int PowerUpsChanceToSpawn { get; }
	int PowerUpsMinTurnsBetweenSpawns { get; }
	int PowerUpsMaxTurnsBetweenSpawns { get; }
	PowerUpData GetRandomPowerUp();
	PowerUpData GetPowerUp(PowerUpType type);

	string[] GetTownsNames { get; }
	string[] GetCapitalNames { get; }

	int MaxNeutralUnits { get; }
	int MaxNeutralUnitsWholeGame { get; }
	int MaxNeutralUnitsPerTurn { get; }
	int MinNeutralUnitsPerTurn { get; }
	float NeutralUnitsSpawnChance { get; }
	int MinCapitalDistanceToNeutralSpawn { get; }
	int MinBasicNeutralUnitSpawn { get; }
	int MaxBasicNeutralUnitSpawn { get; }
	float NeutralSpawnPerTurnMultiplayer { get; }

	Color RedFactionColor { get; }
	Color GreenFactionColor { get; }
	Color BlueFactionColor { get; }
	Color MagnetaFactionColor { get; }
	List<Faction> TurnsOrder { get; }

	AIBehaviour AIDefaultPlayer { get; }
	AIBehaviour AIDefaultNeutral { get; }
	AIPowerAnalysis GetAIPlayerPowerAnalysis(IServices services, Faction faction);

	int BaseMoves { get; }
	int MovesPerLostPlayer { get; }
	float NextTurnDelay { get; }
	float BetweenAIMovesDelay { get; }
	float FastForwardScale { get; }

	/// <summary>
	/// MusicManager and SoundsManager use these volumes unless the player's music or sound pref
	/// turns them off.
	/// </summary>
	float MusicVolume { get; }
	float AmbientVolume { get; }
	float SoundEffectsVolume { get; }
	/// <summary>
	/// MusicManager compares this with taken cities divided by all cities, so 0.5 switches the
	/// music once half of them are held.
	/// </summary>
	float CitiesPercentageToChangeMusic { get; }
	/// <summary>
	/// Seconds MusicManager waits after a game ends before it plays the menu music.
	/// </summary>
	float GameResultPopupMusicDelay { get; }
	/// <summary>
	/// MusicManager plays fight music only when MapService.MapSize is at least this.
	/// </summary>
	int MinSizeForFightMusic { get; }

	int FrameRate { get; }
	/// <summary>
	/// Log writes through Debug only when this is set and, inside the editor, when EditorLogEnabled
	/// is set as well.
	/// </summary>
	bool LogEnabled { get; }
	bool ExternalLogEnabled { get; }
	bool EditorLogEnabled { get; }
	bool DevelopmentBuild { get; }
	/// <summary>
	/// EGLogger sends nothing when this is empty or ExternalLogEnabled is off.
	/// </summary>
	string LogsStorage { get; }

	string RandomTip { get; }

	RaceRequirement GetRequirementFor(Race race);
}
