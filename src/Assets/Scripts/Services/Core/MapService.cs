/*
 * Holds the generated field grid and handles every change of field ownership. A map request
 * (model, random flag and seed) is set first, by the constructor or one of the two setters.
 * GenerateMap then turns that request into fields, destroying any earlier field objects, repaints
 * the borders and tells the services the map is ready. Ownership changes made through GrantField
 * and TakeoverField use TransferField, which also claims empty non-city neighbours, records each
 * change in LastTransfer and repaints every border, and city captures then reach the cities and
 * morale services. TransferAllFields moves all fields of one faction in a single pass without
 * claiming neighbours.
 */
using System;
using System.Collections.Generic;
using Rendania;
using Rendania.Model;
using Rendania.Model.Direction;
using Rendania.Services;
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Rendania.Services {
public class MapService : Service, IMapService {
    public FieldsMap<IField> Map { get; set; }
    /// <summary>
    /// Current request, read by Model and most map properties; the constructor always sets one, so
    /// these properties never meet a null request.
    /// </summary>
    MapRequest mapRequest;
    public MapModel Model => mapRequest.model;
    Transform fieldsParent;

    public MapService(Transform fieldsParent) {
        this.fieldsParent = fieldsParent;
        this.MapRandom = new System.Random();
        // The starting request is a random map whose seed is drawn from MapRandom, so size and
        // model properties work before any explicit request is made.
        SetRandomMapRequest(MapRandom.Next());
        LastTransfer = new FieldTransfer();

    }

    public System.Random MapRandom { get; private set; }
    public FieldTransfer LastTransfer { get; private set; }
    public int MapWidth => mapRequest.model.Width;
    public int MapHeight => mapRequest.model.Height;
    public int MapSize => MapWidth * MapHeight;
    public bool IsRankedMap => Settings.RankedSeason.ContainsMap(mapRequest.model);
    public bool IsCampaignMap => Services.CampaignService.IsCampaign(mapRequest.model);
    public bool IsDirected => mapRequest.model.mapTriggers.Count > 0;
    public bool NeutralFaction => mapRequest.model.NeutralFaction;
    public int MapSeed => mapRequest.seed;
    public string MapHash => mapRequest.model.Hash;
    public string MapName => mapRequest.model.DisplayName;
    /// <summary>
    /// Measured between the centres of the first and last fields of row 0, so a width of 10 spans 9
    /// field steps. Both physical sizes need a generated Map.
    /// </summary>
    public float MapPhysicalWidth => Vector2.Distance(GetField(0, 0).Postion, GetField(MapWidth - 1, 0).Postion);
    public float MapPhysicalHeight => Vector2.Distance(GetField(0, 0).Postion, GetField(0, MapHeight - 1).Postion);

    /// <summary>
    /// Non-random request: its seed stays 0, and GenerateFromRequest sends it to the campaign
    /// generator.
    /// </summary>
    public void SetMapRequest(MapModel model) {
        mapRequest = new MapRequest(model, false);
        MapRandom = new System.Random();
    }

    public void SetRandomMapRequest(int seed) {
        mapRequest = new MapRequest(Settings.RandomMapModel, true, seed);
        MapRandom = new System.Random();
    }

    /// <summary>
    /// Old field objects are destroyed before Map is replaced, so none are left behind. Borders are
    /// refreshed after generation so every new field shows its faction before MapReady is
    /// announced.
    /// </summary>
    public void GenerateMap() {
        if(Map != null) {
            ClearFields();
        }
        if(mapRequest == null) {
            throw new System.Exception("Np map request to generate from!");
        }
        Map = GenerateFromRequest();
        RefreshBorders();
        Services.MapReady();
    }

    /// <summary>
    /// The random flag picks the generator. The random path takes a map settings object from
    /// Settings and writes the request's seed onto it before generating.
    /// </summary>
    private FieldsMap<IField> GenerateFromRequest() {
        if(!mapRequest.random) {
            return new CampaignMapGenerator().GenerateCompleteMap(Services, mapRequest.model, fieldsParent);
        }
        var randomMap = Settings.GetRandomMap();
        randomMap.seed = mapRequest.seed;
        return new RandomMapGenerator().GenerateCompleteMap(Settings.RandomMapModel, randomMap, fieldsParent);
    }

    public List<MapTriggerModel> GetMapTriggers() => mapRequest.model.mapTriggers;
    public override void OnSceneChange() {
        ClearFields();
    }

    /// <summary>
    /// Destroys each field's GameObject and empties the list but keeps Map, so after a scene change
    /// Map is non-null with no fields.
    /// </summary>
    void ClearFields() {
        if(Map == null) return;
        foreach(var field in Map.fields) {
            GameObject.Destroy(field.GameObject);
        }
        Map.fields.Clear();
    }

    public bool InRange(IUnit unit, IField to) => Services.PathFindingService.InRange(Map, unit.Field, to, unit.Reach);
    public bool InRange(IUnit unit, IUnit to) => Services.PathFindingService.InRange(Map, unit.Field, to.Field, unit.Reach);

    /// <summary>
    /// Grants ownership without an attacking unit: there is no RacesService notice for the main
    /// field and no morale effect. The previous faction is read first because TransferField
    /// overwrites it.
    /// </summary>
    public void GrantField(IField field, Faction faction) {
        Faction previousFaction = field.FactionMember.Faction;
        TransferField(field, faction);
        if(field.IsCity()) {
            Services.CitiesService.CityTaken(field, faction, previousFaction, fromUnit: false);
        }

    }

    /// <summary>
    /// Both factions are read before the transfer. RacesService is told about the main field here,
    /// and TransferField tells it about each claimed neighbour.
    /// </summary>
    public void TakeoverField(IUnit attackerUnit, IField field) {
        Faction attackerFaction = attackerUnit.FactionMember.Faction;
        Faction loosingFaction = field.FactionMember.Faction;

        Services.RacesService.FactionTakenField(attackerFaction, loosingFaction);
        TransferField(field, attackerFaction);
        if(field.IsCity()) {
            CityCaptured(attackerFaction, loosingFaction, attackerUnit, field);
        }
    }

    /// <summary>
    /// Claims the field, then every neighbour that is not a city and holds no unit. For example,
    /// capturing a field with 6 neighbours, one a city and one occupied, claims the field plus 4
    /// neighbours. Borders are repainted once at the end.
    /// </summary>
    void TransferField(IField field, Faction faction) {
        Transfer(field, faction);
        foreach(var nearbyField in field.nearbyFields) {
            //Not overclaiming cities or occupied fields
            if(!nearbyField.IsCity() && Services.UnitsService.FieldIsEmpty(nearbyField)) {
                Services.RacesService.FactionTakenField(faction, nearbyField.FactionMember.Faction);
                Transfer(nearbyField, faction);
            }
        }
        RefreshBorders();
    }

    /// <summary>
    /// Does nothing when the faction already owns the field, so LastTransfer and DirectorService
    /// only see real changes. LastTransfer is one reused object, so after a takeover it holds the
    /// last field changed, which may be a neighbour.
    /// </summary>
    void Transfer(IField field, Faction faction) {
        if(field.FactionMember.Faction == faction) return;
        LastTransfer.Refresh(field.X, field.Y, field.FactionMember.Faction, faction);
        field.FactionMember.Faction = faction;
        Services.DirectorService.FieldTaken();
    }

    /// <summary>
    /// Returns at once when the attacker already owned the city, so neither the cities service nor
    /// the morale service reacts.
    /// </summary>
    void CityCaptured(Faction attackerFaction, Faction loosingFaction, IUnit attackerUnit, IField field) {
        if(attackerFaction == loosingFaction) return;


        Services.CitiesService.CityTaken(field, attackerFaction, loosingFaction, fromUnit: true);
        ImpactMoraleForCity(attackerUnit, field, loosingFaction);
    }

    /// <summary>
    /// The town and capital checks are independent, so a field that passes both gets both morale
    /// impacts.
    /// </summary>
    void ImpactMoraleForCity(IUnit attackerUnit, IField city, Faction loosingFaction) {
        if(city.IsTown()) {
            Services.MoraleService.TownCaptured(attackerUnit, loosingFaction);
        }
        if(city.IsCapital()) {
            Services.MoraleService.CapitalCaptured(attackerUnit, loosingFaction);
        }
    }

    /// <summary>
    /// Moves every field owned by one faction to another and repaints the borders once after the
    /// loop.
    /// </summary>
    public void TransferAllFields(Faction from, Faction to) {
        foreach(var field in Map.fields) {
            if(field.FactionMember.Faction == from) {
                Transfer(to, field);
            }
        }
        RefreshBorders();
    }

    /// <summary>
    /// Unlike the other Transfer, this has no ownership check, claims no neighbours and does not
    /// update LastTransfer or DirectorService. For a city, OnCityTaken fires before the faction is
    /// changed.
    /// </summary>
    private void Transfer(Faction to, IField field) {
        if(field.IsCity()) {
            Services.CitiesService.OnCityTaken.Call(field, to, false);
        }
        field.FactionMember.Faction = to;
    }

    void RefreshBorders() {
        foreach(var field in Map.fields) {
            field.FactionMember.DisplayFaction();
        }
    }

    /// <summary>
    /// Reach 1 highlights the accessible neighbours. Reach 2 also highlights accessible fields next
    /// to those neighbours that cost less than 2 to enter and hold no unit. Reach above 2 throws.
    /// </summary>
    public void HighlightReach(IField unitField, int reach) {
        if(reach > 2) throw new NotImplementedException();
        List<IField> immediates = new List<IField>();

        foreach(var nearbyField in unitField.nearbyFields) {
            if(nearbyField.Accessible) {
                nearbyField.Clickable.Highlight(false);
                if(nearbyField.MovementCost < 2 && Services.UnitsService.FieldIsEmpty(nearbyField)) {
                    immediates.Add(nearbyField);
                }
            }
        }
        if(reach < 2) return;
        foreach(var field in immediates) {
            foreach(var nearbyField in field.nearbyFields) {
                if(nearbyField.Accessible && !immediates.Contains(nearbyField)) {
                    nearbyField.Clickable.Highlight(false);
                }
            }
        }
    }

    public void UnHighlightReach() {
        Map.fields.ForEach(f => f.Clickable.UnHighlight());
    }

    /// <summary>
    /// Both lookups hand off to Map, so they need a generated map.
    /// </summary>
    public IField GetField(int x, int y) => Map.GetField(x, y);
    public IField GetField(Vector2Int field) => GetField(field.x, field.y);
}

/// <summary>
/// Mutable record of one ownership change. MapService keeps a single instance and overwrites it in
/// place.
/// </summary>
public class FieldTransfer {
    public int x;
    public int y;
    public Faction from;
    public Faction to;

    public void Refresh(int x, int y, Faction from, Faction to) {
        this.x = x;
        this.y = y;
        this.from = from;
        this.to = to;
    }

    /// <summary>
    /// For example, x 3 and y 4 give "[3.4]" followed by the two factions.
    /// </summary>
    public override string ToString() {
        return $"[{x}.{y}] {from} -> {to}";
    }
}
}

/// <summary>
/// The seed is only read on the random path; the two-argument constructor leaves it at 0.
/// </summary>
public class MapRequest {
    public MapModel model;
    public int seed;
    public bool random;

    public MapRequest(MapModel model, bool random) {
        this.model = model;
        this.random = random;
    }

    public MapRequest(MapModel model, bool random, int seed) {
        this.model = model;
        this.seed = seed;
        this.random = random;
    }
}
