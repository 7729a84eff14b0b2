/*
 * Morale settings: one MoraleImpact per action, the impact on units left unused for
 * TurnsToImpactUnusedUnit turns, and the morale bounds, which default to 1 and 99.
 */
using System;
using UnityEngine;

namespace Rendania.Model
{
    [CreateAssetMenu(menuName = "Hex/Settings/MoraleInfo")]
    public class MoraleInfo : ScriptableObject
    {
        [Header("Actions impact")]
        public MoraleImpact Attacked;
        public MoraleImpact AttackWon;
        public MoraleImpact TownCaptured;
        public MoraleImpact CapitalCaptured;

        [Header("Unused units impact")]
        public int TurnsToImpactUnusedUnit;
        public int UnusedUnitImpact;

        public int MinMorale = 1;
        public int MaxMorale = 99;
    }

    /// <summary>
    /// Serializable so that each impact is edited inline inside MoraleInfo; it splits effects
    /// between the two factions, the attacking unit, and nearby units within NearbyImpactDistance.
    /// </summary>
    [Serializable]
    public class MoraleImpact
    {
        public int AttackerFactionImpact;
        public int DefenderFactionImpact;
        public int AttackerUnitImpact;
        public int NearbyAttackerUnitsImpact;
        public int NearbyDefenderUnitsImpact;
        public int NearbyImpactDistance;
    }
}
