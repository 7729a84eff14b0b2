/*
 * Declares spawner hooks named like IService's map, start and end calls, plus spawner creation
 * from a model and delegate.
 */
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services {
  public interface IDirectorsUnitsSpawner {
    void OnMapReady();
    void OnGameStart();
    void OnGameEnd();

    void CreateSpawner(UnitsSpawnerModel spawnerModel, System.Action spawnMethod);
  }
}
