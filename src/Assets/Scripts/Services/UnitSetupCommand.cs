/*
 * Carries the values a unit is set up with; id stays -1 and aiBehaviour null unless the long
 * constructor is used.
 */
using Rendania.AI.Actions;
using UnityEngine;

// What a unit taken from the pool is set up with (UnitsPoolService.LoadUnit -> Unit.Setup).
public class UnitSetupCommand
{
    public int id = -1;
    public int count;
    public Vector2Int[] patrolPath;
    public IField field;
    public Faction faction;
    public AIBehaviour aiBehaviour;

    public UnitSetupCommand(int count, IField field, Faction faction)
    {
        this.count = count;
        this.field = field;
        this.faction = faction;
        // Starts empty so the path is never null; the long constructor replaces it, turning null
        // into empty as well.
        patrolPath = new Vector2Int[0];
    }

    public UnitSetupCommand(int id, int count, Vector2Int[] patrolPath, IField field, Faction faction,
        AIBehaviour aiBehaviour) : this(count, field, faction)
    {
        this.id = id;
        this.patrolPath = patrolPath ?? new Vector2Int[0];
        this.aiBehaviour = aiBehaviour;
    }
}
