/*
 * Inspector asset holding the map model plus minimum and maximum settings for towns and for water,
 * forest, snow and mountain generation. GetMap copies all of these values into a RandomMap, so
 * edits to the asset reach only maps built afterwards.
 */
using Rendania.Model;
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/Settings/MapInfo")]
public class MapInfo : ScriptableObject
{
    [Header("MODEL")]
    public MapModel model;

    [Header("TOWNS")]
    public int minTowns = 10;
    public int maxTowns = 12;

    /// <summary>
    /// The Range attributes bound the iteration counts only in the inspector; values assigned from
    /// code are not clamped.
    /// </summary>
    [Header("WATERS")]
    [Range(0,10)]
    public int waterIterations = 6;

    /// <summary>
    /// Reservoir count and reservoir increase each come as a min and max pair, the same layout that
    /// the forest, snow and mountain groups follow.
    /// </summary>
    public int minReservoirs = 4;
    public int maxReservoirs = 7;
    public int minReservoirsIncrease = 3;
    public int maxReservoirsIncrease = 8;

    [Header("FORESTS")]
    [Range(0,10)]
    public int forestsIterations = 6;

    public int minForestsSeeds = 4;
    public int maxForsetsSeeds = 7;
    public int minForestsIncrease = 3;
    public int maxForestsIncrease = 8;

    [Header("SNOW")]
    [Range(0,10)]
    public int snowIterations = 6;

    public int minSnowSeeds = 4;
    public int maxSnowSeeds = 7;
    public int minSnowIncrease = 3;
    public int maxSnowIncrease = 8;

    /// <summary>
    /// Mountains default to a single iteration and have a tighter 0 to 4 range in the inspector.
    /// </summary>
    [Header("MOUNTAINS")]
    [Range(0,4)]
    public int mountainsIterations = 1;

    public int minMountainsSeeds = 2;
    public int maxMountainsSeeds = 4;
    public int minMountainsIncrease = 1;
    public int maxMountainsIncrease = 3;

    /// <summary>
    /// Builds a RandomMap from the current field values each time it is called.
    /// </summary>
    public RandomMap GetMap()
    {
        return new RandomMap
        {
            minTowns = this.minTowns,
            maxTowns = this.maxTowns,

            waterIterations = this.waterIterations,
            minReservoirs = this.minReservoirs,
            maxReservoirs = this.maxReservoirs,
            minReservoirsIncrease = this.minReservoirsIncrease,
            maxReservoirsIncrease = this.maxReservoirsIncrease,

            forestsIterations = this.forestsIterations,
            minForestsSeeds = this.minForestsSeeds,
            maxForsetsSeeds = this.maxForsetsSeeds,
            minForestsIncrease = this.minForestsIncrease,
            maxForestsIncrease = this.maxForestsIncrease,

            snowIterations = this.snowIterations,
            minSnowSeeds = this.minSnowSeeds,
            maxSnowSeeds = this.maxSnowSeeds,
            minSnowIncrease = this.minSnowIncrease,
            maxSnowIncrease = this.maxSnowIncrease,

            mountainsIterations = this.mountainsIterations,
            minMountainsSeeds = this.minMountainsSeeds,
            maxMountainsSeeds = this.maxMountainsSeeds,
            minMountainsIncrease = this.minMountainsIncrease,
            maxMountainsIncrease = this.maxMountainsIncrease,

            model = this.model,
        };
    }
}
