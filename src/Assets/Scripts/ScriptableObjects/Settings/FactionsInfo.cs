/*
 * Faction settings: the order in which factions take turns, and a display color for each faction
 * that defaults to Unity's matching built-in color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/Faction")]
    public class FactionsInfo : ScriptableObject
    {
        public List<Faction> turnsOrder;

        public Color RedFactionColor = Color.red;
        public Color GreenFactionColor = Color.green;
        public Color BlueFactionColor = Color.blue;
        public Color MagnetaFactionColor = Color.magenta;
    }
}
