/*
 * The lookups the game uses for art and prefabs by race, effect, field type, city stage, faction
 * and difficulty; AssetsReferences answers them from GraphicReferences.
 */
using UnityEngine;

public interface IAssetsReferences {
	Unit GetUnitPrefab(Race race);
	VisualEffect GetEffectPrefab(EffectType type);
	RuntimeAnimatorController GetFieldAnimator();

	bool IsConnectable(FieldType type);
	ConnectableTerrainCollection GetConnectableTerrains(FieldType type);
	Sprite GetRandomField(FieldType type);
	Sprite GetCityUpgradeIcon(int stage);

	Sprite GetFlagFor(Faction faction);
	Sprite GetTownFor(Faction faction);
	Sprite GetCapitalFor(Faction faction);
	Sprite GetPowerIconFor(Race race);
	Sprite GetIconFor(Difficulty difficulty);
}
