/*
 * Holds the clips MusicManager plays: the ambient loop and the menu, light, fight and shift music.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    public interface IMusicReferences
    {
        AudioClip Ambient { get; }
        AudioClip MusicMenu { get; }
        AudioClip MusicLight { get; }
        AudioClip MusicFight { get; }
        AudioClip MusicShift { get; }
    }
}
