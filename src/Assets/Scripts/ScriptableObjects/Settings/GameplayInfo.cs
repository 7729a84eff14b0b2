/*
 * Gameplay tuning values: base moves, extra moves per lost player, delays between turns and
 * between AI moves, and the fast-forward scale.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/Gameplay")]
    public class GameplayInfo : ScriptableObject
    {
        public int BaseMoves = 5;
        public int MovesPerLostPlayer = 2;
        public float NextTurnDelay = 1f;

        public float BetweenAIMovesDelay = 0.5f;

        public float FastForwardScale = 2f;
    }
}
