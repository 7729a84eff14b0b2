/*
 * Neutral spawn settings: caps on units per turn, in total and over the whole game, the spawn
 * chance, the minimum distance from capitals, the basic spawn size range and a per-turn
 * multiplier.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/Settings/NeutralRace")]
public class NeutralRaceInfo : ScriptableObject
{
    public int MinNeutralUnitsPerTurn;
    public int MaxNeutralUnits = 5;
    public int MaxNeutralUnitsWholeGame = 10;
    public int MaxNeutralUnitsPerTurn = 2;
    public float NeutralUnitsSpawnChance = 0.5f;
    public int MinCapitalDistanceToNeutralSpawn = 5;
    public int MinBasicNeutralUnitSpawn = 10;
    public int MaxBasicNeutralUnitSpawn = 14;
    public float NeutralSpawnPerTurnMultiplayer = 0.01f;
}
