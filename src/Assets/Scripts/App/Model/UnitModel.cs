/*
 * Asset describing a unit group on the map: count, faction, position, optional behaviour, prefab,
 * patrol path and id.
 */
using Rendania.AI.Actions;
using UnityEngine;

namespace Rendania.Model {
  public class UnitModel : SO {
    public int count;
    public Faction faction;
    public Vector2Int position;
    public AIBehaviour customBehaviour;
    public Unit customPrefab;
    public Vector2Int[] patrolPath;
    public int id = -1;
  }
}
