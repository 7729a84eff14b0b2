/*
 * Start hangs the four handlers on the Services events and OnDestroy takes them off. Play is the
 * one place that changes the music source, and every call to it stops the pending coroutine, so a
 * newer track replaces a delayed switch. pending holds either the wait for the shift to end or the
 * delay after a result; fight lets the switch happen once per map.
 */
using System.Collections;
using UnityEngine;

namespace Rendania.View
{
    // Plays MusicReferences' tracks: the menu's, the game's with the ambient, the fight's once enough cities are taken
    // on a big enough map (after the shift), and the menu's again a while after a result. Muted by Prefs.MusicDisabled.
    public class MusicManager : HexMB
    {
        public AudioSource musicSource;
        public AudioSource ambientSource;

        Coroutine pending;
        bool fight;

        void Start()
        {
            AdjustVolume();
            Controller.Services.OnSceneChange += PlayMenuMusic;
            Controller.Services.OnMapReady += PlayGameMusic;
            Controller.Services.OnGameStart += ListenToCities;
            Controller.Services.OnGameEnd += GameEnded;
        }

        void OnDestroy()
        {
            if (Controller == null)
                return;

            Controller.Services.OnSceneChange -= PlayMenuMusic;
            Controller.Services.OnMapReady -= PlayGameMusic;
            Controller.Services.OnGameStart -= ListenToCities;
            Controller.Services.OnGameEnd -= GameEnded;
        }

        public void AdjustVolume()
        {
            // A set pref silences both sources by volume 0 while they keep playing, so the music
            // comes back once the pref is cleared and this runs again.
            var disabled = PrefsService.GetBool(Prefs.MusicDisabled);
            musicSource.volume = disabled ? 0 : Settings.MusicVolume;
            ambientSource.volume = disabled ? 0 : Settings.AmbientVolume;
        }

        void PlayMenuMusic()
        {
            ambientSource.Stop();
            Play(MusicReferences.MusicMenu);
        }

        void PlayGameMusic()
        {
            fight = false;
            Play(MusicReferences.MusicLight);

            ambientSource.clip = MusicReferences.Ambient;
            ambientSource.loop = true;
            if (!ambientSource.isPlaying)
                ambientSource.Play();
        }

        void ListenToCities() => CitiesService.OnCityTaken += CityTaken;

        void CityTaken(IField field, Faction attacker, bool captured)
        {
            if (fight || MapService.MapSize < Settings.MinSizeForFightMusic)
                return;

            var cities = CitiesService.Cities;
            var taken = cities.FindAll(c => c.Faction != Faction.Neutral).Count;
            // Example: 3 of 8 cities held is 0.375, below a threshold of 0.5, so the music stays;
            // an empty list returns before dividing.
            if (cities.Count == 0 || (float)taken / cities.Count < Settings.CitiesPercentageToChangeMusic)
                return;

            fight = true;
            // The shift plays once without looping, so FightAfterShift can wait for it to end.
            Play(MusicReferences.MusicShift, false);
            // Set after Play, since Play stops the old coroutine and clears pending.
            pending = StartCoroutine(FightAfterShift());
        }

        void GameEnded()
        {
            // A null clip stops the music and cancels a pending fight switch.
            Play(null);
            ambientSource.Stop();

            pending = StartCoroutine(MenuAfterResult());
        }

        void Play(AudioClip clip, bool loop = true)
        {
            if (pending != null)
                StopCoroutine(pending);
            pending = null;

            // The same clip already playing is left alone, so repeated events do not restart it.
            if (clip == musicSource.clip && musicSource.isPlaying)
                return;

            musicSource.Stop();
            musicSource.clip = clip;
            musicSource.loop = loop;
            if (clip != null)
                musicSource.Play();
        }

        IEnumerator FightAfterShift()
        {
            while (musicSource.isPlaying)
                yield return null;

            // Cleared before Play so that Play does not stop this very coroutine.
            pending = null;
            Play(MusicReferences.MusicFight);
        }

        IEnumerator MenuAfterResult()
        {
            yield return new WaitForSeconds(Settings.GameResultPopupMusicDelay);

            pending = null;
            Play(MusicReferences.MusicMenu);
        }
    }
}
