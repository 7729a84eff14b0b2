/*
 * Declares read-only access to the game's audio clips: fixed clips as properties, plus three
 * lookups that choose a clip.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects {
  public interface ISoundReferences {
    AudioClip ButtonClick { get; }
    AudioClip UnitArrival { get; }
    AudioClip UnitEmptyCityCapture { get; }
    AudioClip UnitCityCapture { get; }
    AudioClip UnitMove { get; }
    AudioClip UnitPick { get; }
    AudioClip UnitAttackStart { get; }
    AudioClip UnitAttackWon { get; }
    AudioClip UnitAttackLost { get; }
    AudioClip UnitHoldsPosition { get; }
    AudioClip YourTurn { get; }
    AudioClip GameLost { get; }
    AudioClip GameWon { get; }
    AudioClip GoalsPopup { get; }
    AudioClip DirectoryPopup { get; }
    AudioClip DirectoryPopupClick { get; }
    AudioClip CampaignScreen { get; }
    AudioClip SkillRest { get; }
    AudioClip SkillNyja { get; }
    AudioClip Powerup { get; }

    /// <summary>
    /// Takes no argument. The two lookups below instead choose a clip from the Race or Difficulty
    /// value passed in, so each of those enum values needs a matching clip.
    /// </summary>
    AudioClip GetRankedMapSlotSound();
    
    AudioClip GetPickSoundFor(Race race);

    AudioClip GetDifficultySoundFor(Difficulty difficulty);
  }

}
