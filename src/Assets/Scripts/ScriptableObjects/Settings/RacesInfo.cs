/*
 * Stores one RaceRequirement for each listed race: a type, a target count, and a description whose
 * inspector header shows the {progress} and {count} tokens.
 */
using System;
using UnityEngine;

namespace Rendania.Model
{
    [CreateAssetMenu(menuName = "Hex/Settings/Races")]
    public class RacesInfo : ScriptableObject
    {
        public RaceRequirement svarog;
        public RaceRequirement nyja;
        public RaceRequirement veles;
    }

    [Serializable]
    public class RaceRequirement
    {
        [Header("{progress} {count}")]
        public string description;
        public RaceRequirementType type;
        public int count;
    }
}
