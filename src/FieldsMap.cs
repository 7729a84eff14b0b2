/*
 * Generic grid storage plus random-map settings. FieldsMap keeps its items in one flat list
 * indexed column by column, so items must be appended x-major, then y. RandomMap is a plain bag of
 * min/max ranges, iteration counts, a seed and the map model.
 */
using System;
using System.Collections.Generic;

public class FieldsMap<T> {
  public readonly int height;
  public readonly int width;
  public readonly List<T> fields;

  public FieldsMap(int height, int width) {
    this.height = height;
    this.width = width;
    this.fields = new List<T>();
  }

  public T GetField(int x, int y) {
    if (x >= this.width || y >= this.height)
      throw new ArgumentOutOfRangeException(" X: " + x + " Y: " + y);

    // Height 4 maps (1, 2) to index 6. The list must already be filled up to that index.
    return this.fields[this.height * x + y];
  }
}

public class RandomMap {
  public int minTowns;
  public int maxTowns;

  public int waterIterations;
  public int minReservoirs;
  public int maxReservoirs;
  public int minReservoirsIncrease;
  public int maxReservoirsIncrease;

  public int forestsIterations;
  public int minForestsSeeds;
  public int maxForsetsSeeds;
  public int minForestsIncrease;
  public int maxForestsIncrease;

  public int snowIterations;
  public int minSnowSeeds;
  public int maxSnowSeeds;
  public int minSnowIncrease;
  public int maxSnowIncrease;

  public int mountainsIterations;
  public int minMountainsSeeds;
  public int maxMountainsSeeds;
  public int minMountainsIncrease;
  public int maxMountainsIncrease;

  public int seed;
  public Rendania.Model.IMapModel model;
}
