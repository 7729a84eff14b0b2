/*
 * Declares button and effect sound playback, volume adjustment, and the music manager.
 */
using UnityEngine;

namespace Rendania.View {
  public interface ISoundsManager {

    MusicManager MusicManager { get; }

    void PlayButtonSound();

    void PlaySoundEffect(AudioClip audioClip);

    void AdjustVolume();

  }
}
