/*
 * Asset placing a power-up of one type at a grid position.
 */
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Rendania.Model {
  public class PowerUpModel : SO {
    public PowerUpType type;
    public Vector2Int position;
  }
}
