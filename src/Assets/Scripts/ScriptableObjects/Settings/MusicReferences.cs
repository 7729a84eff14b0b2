/*
 * Holds the ambient and music clips and exposes each field through a read-only property to meet
 * IMusicReferences, so callers can read the clips but not reassign them.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/MusicReferences")]
    public class MusicReferences : ScriptableObject, IMusicReferences
    {
        [Header("MUSIC")]
        public AudioClip ambient;
        public AudioClip musicMenu;
        public AudioClip musicLight;
        public AudioClip musicFight;
        public AudioClip musicShift;



        public AudioClip Ambient => ambient;
        public AudioClip MusicMenu => musicMenu;
        public AudioClip MusicLight => musicLight;
        public AudioClip MusicFight => musicFight;
        public AudioClip MusicShift => musicShift;
    }
}
