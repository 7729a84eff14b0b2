/*
 * Serializable asset holding an actor's race, faction, origin cell and player flag.
 */
using UnityEngine;

namespace Rendania.Model {
    public class ActorModel : SO {
        public Race race;
        public Faction faction;
        public Vector2Int origin;
        public bool isPlayer;
    }
}
