/*
 * Declares the city service: lists of capitals, towns and cities, unit spawning per faction, spawn
 * amounts and spawn changes, name generation, and capture reporting.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services {
  public interface ICitiesService : IService {
    /// <summary>
    /// The property is settable, so assigning with = replaces any earlier handler, while +=
    /// combines handlers through get and set.
    /// </summary>
    Action<IField, Faction, bool> OnCityTaken { get; set; }

    List<IField> Capitals { get; }
    List<IField> Towns { get; }

    List<ICity> Cities { get; }

    void SpawnUnitsFor(Faction currentFaction);

    /// <summary>
    /// Takes both the attacking and the losing faction, with a bool flag named fromUnit.
    /// </summary>
    void CityTaken(IField field, Faction attackerFaction, Faction loosingFaction, bool fromUnit);

    int GetSpawnAmount(ICity city);

    string GetNameForTown();

    string GetNameForCapital();

    void ChangeSpawn(CitySpawnChange spawnChange);
  }
}
