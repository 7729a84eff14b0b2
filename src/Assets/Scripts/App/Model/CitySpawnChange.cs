/*
 * Serializable record pairing a grid coordinate with two spawn flags and an integer value.
 */
using UnityEngine;

namespace Rendania.Model {
  [System.Serializable]
  public class CitySpawnChange {
    public Vector2Int field;
    public bool spawn = true;
    public bool forceSpawnAsChange;
    public int spawnwChange;
  }
}
