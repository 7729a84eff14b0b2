/*
 * Builds a seeded random hex map on top of MapGenerator. It creates every field, places four
 * capitals near the corners with one town two steps from each, and adds more towns. It then grows
 * water, mountain, forest and snow regions outward from random seeds. Every random choice in this
 * class draws from one System.Random built from the settings' seed. If any stage throws, the
 * exception is logged and the remaining stages are skipped. AdjustFields still runs on the partial
 * grid, and that grid is returned.
 */
using System;
using System.Linq;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;
using Random = System.Random;

namespace Rendania.Services {
public class RandomMapGenerator : MapGenerator {

  public RandomMap mapSettings;

  private IMapModel model;
  private Random rng;

  #region INITALIZATION

  public FieldsMap<IField> GenerateCompleteMap(IMapModel model, RandomMap mapSettings, Transform parent) {
    this.model = model;
    this.mapSettings = mapSettings;
    this.parent = parent;
    // Each call creates a new generator, so the sequence restarts from the seed.
    rng = new Random(mapSettings.seed);

    SetMapSize(model.Width, model.Height);
    TryGenerateFields();

    Log.Info("GENERATING MAP " + mapSettings.seed);


    return grid;
  }

  private void TryGenerateFields() {
    try {
      GenerateFields();
    } catch (Exception e) {
      Log.Exception(e);
    } finally {
      // Runs in finally, so fields are adjusted even after a failed stage.
      AdjustFields();
    }
  }

  /// <summary>
  /// Each stage sees the fields left by earlier ones: cities come before any terrain, and water
  /// before mountains, forests and snow.
  /// </summary>
  private void GenerateFields() {
    GenerateEmptyMap();
    GenerateCities();
    GenerateWater();
    GenerateMountains();
    GenerateForests();
    GenerateSnows();
  }

  public class ImposibleSettingsException : Exception {
    public ImposibleSettingsException(int seed, string msg) : base(
      " [" + seed + "] " + msg) {
    }
  }

  public void GenerateEmptyMap() {
    // FieldsMap takes height first, then width.
    grid = new FieldsMap<IField>(model.Height, model.Width);
    SpawnFields();
    // Neighbour links are set only once every field exists.
    grid.fields.ForEach(SetSurroundingFields);
  }

  #endregion

  #region CITIES

  private void GenerateCities() {
    SpawnCapitals();
    SpawnCities();
  }

  protected override void SetupField(IField field, int x, int y) {
    field.Setup(x, y);
  }

  private void SpawnCapitals() {
    // Capitals sit one field in from each corner. On a 10x8 map they land at (1,1), (1,6), (8,1)
    // and (8,6).
    grid.GetField(1, 1).SetAsCapital();
    grid.GetField(1, model.Height - 2).SetAsCapital();
    grid.GetField(model.Width - 2, 1).SetAsCapital();
    grid.GetField(model.Width - 2, model.Height - 2).SetAsCapital();
  }

  private void SpawnCities() {
    // Next excludes its upper bound and throws if min exceeds max. The count includes the four
    // capitals: towns = 7 adds three random towns beyond the four satellites.
    int towns = rng.Next(mapSettings.minTowns, mapSettings.maxTowns);
    SpawnSateliteCities();
    for (int i = 4; i < towns; i++) {
      // Candidates are re-queried on every pass, so earlier towns can rule out later positions.
      var toSpawn = ListShuffler.RandomElement(grid.fields.FindAll(f => f.CanBecomeTown()), rng);
      toSpawn.SetAsTown();
    }
  }

  private void SpawnSateliteCities() {
    var capitals = grid.fields.FindAll(f => f.IsCapital());
    for (int i = 0; i < capitals.Count; i++) {
      // Candidates are exactly two steps from the capital as measured by Distance.
      var possibleToSpawn = grid.fields.FindAll(f => Distance(capitals[i], f) == 2);
      var toSpawn = ListShuffler.RandomElement(possibleToSpawn, rng);
      toSpawn.SetAsTown();
    }
  }

  #endregion

  #region WATER

  private void GenerateWater() {
    SpawnReservoirs();
    for (int i = 0; i < mapSettings.waterIterations; i++) {
      EnlargeReservoirs();
    }
  }

  private void SpawnReservoirs() {
    // Next excludes its upper bound, so at most maxReservoirs - 1 seeds are placed. There must be
    // at least that many eligible fields, or the indexing throws and the stage ends.
    var reservoirs = rng.Next(mapSettings.minReservoirs, mapSettings.maxReservoirs);
    var fieldsPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.CanBecomeWater()), rng);
    for (int i = 0; i < reservoirs; i++) {
      fieldsPool[i].SetAsWater();
    }
  }

  private void EnlargeReservoirs() {
    int increse = rng.Next(mapSettings.minReservoirsIncrease, mapSettings.maxReservoirsIncrease);
    for (int i = 0; i < increse; i++) {
      // Shuffling before Find makes the growth source a random water tile among those with a
      // neighbour that can still become water.
      var potentialPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.IsWater()), rng);
      var source = potentialPool.Find(f => f.nearbyFields.Any(nf => nf.CanBecomeWater()));
      // Caught in TryGenerateFields, which then skips mountains, forests and snow.
      if (source == null)
        throw new ImposibleSettingsException(mapSettings.seed, "No more place for water!");
      var targetPool = ListShuffler.ShuffleToNew(source.nearbyFields.FindAll(f => f.CanBecomeWater()), rng);
      // Converts one random eligible neighbour of the source.
      targetPool[0].SetAsWater();
    }
  }

  #endregion

  #region FOREST

  private void GenerateForests() {
    SpawnForests();
    for (int i = 0; i < mapSettings.forestsIterations; i++) {
      EnlargeForsets();
    }
  }

  private void SpawnForests() {
    // The upper bound is maxForsetsSeeds, exclusive. The pool must hold at least that many
    // eligible fields.
    var seeds = rng.Next(mapSettings.minForestsSeeds, mapSettings.maxForsetsSeeds);
    var fieldsPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.CanBecomeForest()), rng);
    for (int i = 0; i < seeds; i++) {
      fieldsPool[i].SetAsForest();
    }
  }

  private void EnlargeForsets() {
    int increse = rng.Next(mapSettings.minForestsIncrease, mapSettings.maxForestsIncrease);
    for (int i = 0; i < increse; i++) {
      // Same growth scheme as water: a random forest tile that has an eligible neighbour converts
      // one of those neighbours.
      var potentialPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.IsForest()), rng);
      var source = potentialPool.Find(f => f.nearbyFields.Any(nf => nf.CanBecomeForest()));
      if (source == null)
        throw new ImposibleSettingsException(mapSettings.seed, "No more place for forest!");
      var targetPool = ListShuffler.ShuffleToNew(source.nearbyFields.FindAll(f => f.CanBecomeForest()), rng);
      targetPool[0].SetAsForest();
    }
  }

  #endregion

  #region SNOW

  private void GenerateSnows() {
    SpawnSnows();
    for (int i = 0; i < mapSettings.snowIterations; i++) {
      EnlargeSnow();
    }
  }

  private void SpawnSnows() {
    // The upper bound is maxSnowSeeds, exclusive. The pool must hold at least that many eligible
    // fields.
    var seeds = rng.Next(mapSettings.minSnowSeeds, mapSettings.maxSnowSeeds);
    var fieldsPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.CanBecomeSnow()), rng);
    for (int i = 0; i < seeds; i++) {
      fieldsPool[i].SetAsSnow();
    }
  }

  private void EnlargeSnow() {
    int increse = rng.Next(mapSettings.minSnowIncrease, mapSettings.maxSnowIncrease);
    for (int i = 0; i < increse; i++) {
      // Same growth scheme as water, applied to snow tiles.
      var potentialPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.IsSnow()), rng);
      var source = potentialPool.Find(f => f.nearbyFields.Any(nf => nf.CanBecomeSnow()));
      if (source == null)
        throw new ImposibleSettingsException(mapSettings.seed, "No more place for snow!");
      var targetPool = ListShuffler.ShuffleToNew(source.nearbyFields.FindAll(f => f.CanBecomeSnow()), rng);
      targetPool[0].SetAsSnow();
    }
  }

  #endregion

  #region MOTAINS

  private void GenerateMountains() {
    SpawnMountains();
    for (int i = 0; i < mapSettings.mountainsIterations; i++) {
      EnlargeMountains();
    }
  }

  private void SpawnMountains() {
    // The upper bound is maxMountainsSeeds, exclusive. The pool must hold at least that many
    // eligible fields.
    var seeds = rng.Next(mapSettings.minMountainsSeeds, mapSettings.maxMountainsSeeds);
    var fieldsPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.CanBecomeMountain()), rng);
    for (int i = 0; i < seeds; i++) {
      fieldsPool[i].SetAsMountain();
    }
  }

  private void EnlargeMountains() {
    int increase = rng.Next(mapSettings.minMountainsIncrease, mapSettings.maxMountainsIncrease);
    for (int i = 0; i < increase; i++) {
      // Same growth scheme as water, applied to mountain tiles.
      var potentialPool = ListShuffler.ShuffleToNew(grid.fields.FindAll(f => f.IsMountain()), rng);
      var source = potentialPool.Find(f => f.nearbyFields.Any(nf => nf.CanBecomeMountain()));
      if (source == null)
        throw new ImposibleSettingsException(mapSettings.seed, "No more place for mountains!");
      var targetPool = ListShuffler.ShuffleToNew(source.nearbyFields.FindAll(f => f.CanBecomeMountain()), rng);
      targetPool[0].SetAsMountain();
    }
  }

  #endregion

  #region SEARCH

  /// <summary>
  /// Step count between fields in offset hex coordinates. Each column step can also cover half a
  /// row, so part of the row gap is absorbed. From (0,0) to (2,1): dY is not negative and the
  /// column is even, so absY = max(0, 1 - 2/2) = 0, giving a distance of 2.
  /// </summary>
  public int Distance(IField from, IField to) {
    int dX = to.X - from.X;
    int dY = to.Y - from.Y;
    int absX = Mathf.Abs(dX);
    int absY = Mathf.Abs(dY);
    //  look direction slant correction, to not count diagonal movements as two rows away
    if (dY < 0 ^ (from.X & 1) == 1) {
      // Taken when exactly one of "moving to lower y" and "starting in an odd column" holds. The
      // absorbed rows are absX/2 rounded up.
      absY = Mathf.Max(0, absY - (absX + 1) / 2);
    } else {
      absY = Mathf.Max(0, absY - absX / 2);
    }
    return absX + absY;
  }

  #endregion

  #region CLEANING

  private void AdjustFields() {
    // Calls AdjustToType on every field in list order, including fields that generation never
    // changed.
    for (int i = 0; i < grid.fields.Count; i++)
      grid.fields[i].AdjustToType();
  }

  #endregion

}
}
