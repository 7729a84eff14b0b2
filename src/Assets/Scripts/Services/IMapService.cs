/*
 * Declares the current map: its model, field grid, seeded Random, size and identity values, and
 * field lookup and range checks. It also covers field ownership changes, reach highlighting, and
 * requests for a model or seeded random map before generation.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;
using Random = System.Random;

namespace Rendania.Services {
  public interface IMapService : IService {
    Rendania.Model.MapModel Model { get; }

    FieldsMap<IField> Map { get; set; }

    Random MapRandom { get; }

    FieldTransfer LastTransfer { get; }

    int MapWidth { get; }

    int MapHeight { get; }

    int MapSize { get; }

    bool IsRankedMap { get; }
    
    bool IsCampaignMap { get; }

    bool NeutralFaction { get; }

    bool IsDirected { get; }

    int MapSeed { get; }

    string MapHash { get; }

    string MapName { get; }

    float MapPhysicalWidth { get; }

    float MapPhysicalHeight { get; }

    /// <summary>
    /// Field lookup comes in two forms, by two ints or by a Vector2Int.
    /// </summary>
    IField GetField(int x, int y);

    IField GetField(Vector2Int field);

    /// <summary>
    /// The range check is overloaded for a target field or a target unit.
    /// </summary>
    bool InRange(IUnit unit, IField to);
    bool InRange(IUnit unit, IUnit to);

    void GrantField(IField field, Faction faction);

    void TakeoverField(IUnit attackerUnit, IField field);

    void TransferAllFields(Faction from, Faction to);

    void HighlightReach(IField unitField, int reach);

    void UnHighlightReach();

    void SetMapRequest(MapModel model);

    void SetRandomMapRequest(int seed);

    void GenerateMap();

    List<MapTriggerModel> GetMapTriggers();
  }
}
