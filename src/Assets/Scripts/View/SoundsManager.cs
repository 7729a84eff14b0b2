using System.Collections.Generic;
using UnityEngine;

namespace Rendania.View
{
    // Plays the button clicks and the sound effects at SoundInfo's volume; silent while Prefs.SoundDisabled is set.
    public class SoundsManager : HexMB, ISoundsManager
    {
        public MusicManager musicManager;

        readonly List<AudioSource> effectSources = new List<AudioSource>();

        public MusicManager MusicManager => musicManager;

        public void PlayButtonSound() => PlaySoundEffect(SoundReferences.ButtonClick);

        public void PlaySoundEffect(AudioClip audioClip)
        {
            if (audioClip == null || SoundDisabled)
                return;

            var source = FreeSource();
            source.clip = audioClip;
            source.volume = Settings.SoundEffectsVolume;
            source.Play();
        }

        public void AdjustVolume()
        {
            if (SoundDisabled)
                effectSources.ForEach(s => s.Stop());

            musicManager.AdjustVolume();
        }

        bool SoundDisabled => PrefsService.GetBool(Prefs.SoundDisabled);

        // Effects may overlap: each plays on a source of its own.
        AudioSource FreeSource()
        {
            var source = effectSources.Find(s => !s.isPlaying);
            if (source != null)
                return source;

            source = gameObject.AddComponent<AudioSource>();
            effectSources.Add(source);
            return source;
        }
    }
}
