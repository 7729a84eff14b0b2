/*
 * Answers art and prefab lookups from one GraphicReferences asset: most methods switch on a race,
 * effect type, field type, city stage, faction or difficulty and return the matching field of it.
 * Unit, effect, field-sprite, city-icon and difficulty lookups throw NotImplementedException for a
 * value without a case, while flags, towns, capitals and power icons fall back to neutral art.
 * Field sprites are picked at random from per-type arrays, and terrain connectivity is answered by
 * searching its ConnectableTerrains list.
 */
using System;
using UnityEngine;

// The game's art and prefabs, read from GraphicReferences (ControllerReferences.assetsReferences).
public class AssetsReferences : MonoBehaviour, IAssetsReferences {
	/// <summary>
	/// The one asset every lookup reads; Game.ControllerPrefab fills it from
	/// Settings/GraphicReferences.
	/// </summary>
	public GraphicReferences graphicReferences;

	GraphicReferences refs => graphicReferences;

	/// <summary>
	/// Neutral has a unit prefab too; any other race value throws.
	/// </summary>
	public Unit GetUnitPrefab(Race race) {
		switch (race) {
			case Race.Neutral: return refs.NeutralUnit;
			case Race.Svarog: return refs.SvarogUnit;
			case Race.Devana: return refs.DevanaUnit;
			case Race.Nyja: return refs.NyjaUnit;
			case Race.Veles: return refs.VelesUnit;
			default: throw new NotImplementedException("No unit prefab for: " + race);
		}
	}

	public VisualEffect GetEffectPrefab(EffectType type) {
		switch (type) {
			case EffectType.UnitAttackWon: return refs.UnitAttackWonEffect;
			case EffectType.UnitAttackLost: return refs.UnitAttackLostEffect;
			case EffectType.SvarogPower: return refs.SvarogPowerEffect;
			case EffectType.DevanaPower: return refs.DevanaPowerEffect;
			case EffectType.NyjaPower: return refs.NyjaPowerEffect;
			case EffectType.VelesPower: return refs.VelesPowerEffect;
			case EffectType.TownCaptured: return refs.TownCapturedEffect;
			case EffectType.CapitalCaptured: return refs.CapitalCapturedEffect;
			case EffectType.CityUpgrade: return refs.CityUpgradeEffect;
			case EffectType.UnitDefence: return refs.UnitDefenceEffect;
			default: throw new NotImplementedException("No effect prefab for: " + type);
		}
	}

	public RuntimeAnimatorController GetFieldAnimator() => refs.fieldAnimator;

	/// <summary>
	/// True exactly when GetConnectableTerrains finds a collection for the type.
	/// </summary>
	public bool IsConnectable(FieldType type) => GetConnectableTerrains(type) != null;

	/// <summary>
	/// List.Find gives null when no collection has that Type, which IsConnectable relies on.
	/// </summary>
	public ConnectableTerrainCollection GetConnectableTerrains(FieldType type) =>
		refs.ConnectableTerrains.Find(collection => collection.Type == type);

	/// <summary>
	/// Picks a random sprite from the type's array; types outside these five throw, and the message
	/// points to connectable terrains for them.
	/// </summary>
	public Sprite GetRandomField(FieldType type) {
		switch (type) {
			case FieldType.Grass: return ArrayShuffler.RandomElement(refs.terrainSprites);
			case FieldType.Water: return ArrayShuffler.RandomElement(refs.waterSprites);
			case FieldType.Mountain: return ArrayShuffler.RandomElement(refs.mountainSprites);
			case FieldType.Town: return ArrayShuffler.RandomElement(refs.townSprites);
			case FieldType.Capital: return ArrayShuffler.RandomElement(refs.capitalSprites);
			default: throw new NotImplementedException("No field sprites for " + type + ": it needs connectable terrains");
		}
	}

	/// <summary>
	/// Stages run 1 to 3; 0 or 4 throws.
	/// </summary>
	public Sprite GetCityUpgradeIcon(int stage) {
		switch (stage) {
			case 1: return refs.CityUpgradeIcon1;
			case 2: return refs.CityUpgradeIcon2;
			case 3: return refs.CityUpgradeIcon3;
			default: throw new NotImplementedException("No city upgrade icon for stage: " + stage);
		}
	}

	/// <summary>
	/// Neutral and any value without a case get the neutral flag; towns and capitals below fall
	/// back the same way.
	/// </summary>
	public Sprite GetFlagFor(Faction faction) {
		switch (faction) {
			case Faction.Red: return refs.FlagRed;
			case Faction.Green: return refs.FlagGreen;
			case Faction.Blue: return refs.FlagBlue;
			case Faction.Magenta: return refs.FlagMagneta;
			default: return refs.FlagNeutral;
		}
	}

	public Sprite GetTownFor(Faction faction) {
		switch (faction) {
			case Faction.Red: return refs.TownRed;
			case Faction.Green: return refs.TownGreen;
			case Faction.Blue: return refs.TownBlue;
			case Faction.Magenta: return refs.TownMagneta;
			default: return refs.TownNeutral;
		}
	}

	public Sprite GetCapitalFor(Faction faction) {
		switch (faction) {
			case Faction.Red: return refs.CapitalRed;
			case Faction.Green: return refs.CapitalGreen;
			case Faction.Blue: return refs.CapitalBlue;
			case Faction.Magenta: return refs.CapitalMagneta;
			default: return refs.CapitalNeutral;
		}
	}

	/// <summary>
	/// Neutral has no case of its own and gets PowerIconNeutral through default.
	/// </summary>
	public Sprite GetPowerIconFor(Race race) {
		switch (race) {
			case Race.Svarog: return refs.PowerIconSvarog;
			case Race.Devana: return refs.PowerIconDevana;
			case Race.Nyja: return refs.PowerIconNyja;
			case Race.Veles: return refs.PowerIconVeles;
			default: return refs.PowerIconNeutral;
		}
	}

	public Sprite GetIconFor(Difficulty difficulty) {
		switch (difficulty) {
			case Difficulty.Easy: return refs.EasyIcon;
			case Difficulty.Medium: return refs.MediumIcon;
			case Difficulty.Hard: return refs.HardIcon;
			default: throw new NotImplementedException("No icon for: " + difficulty);
		}
	}
}
