/*
 * Drives two looping menu effects timed against the menu music: a sun light that rises, holds with
 * a slight pulse and fades, and a set of lightning particle systems that fire at a fixed point in
 * the track. Both coroutines start from OnEnable and wait until the music source is playing the
 * menu clip. Each then works out how long remains until its target time in the clip, wrapping by
 * the clip length if that time has already passed, and restarts itself after each cycle. SetupSun
 * must run first because it assigns the audioSource that both coroutines read.
 */
using UnityEngine;

namespace Rendania.View
{
    public class MenuEffectsManager : HexMB
    {
        [Header("SUN")]
        public float sunStartTime;
        public float sunRisingTime;
        public float sunPeakTime;
        public float sunHidingTime;

        [Header("SUN")]
        public float lightningTime;

        [Header("REFERENCES")]
        public Light sun;
        public ParticleSystem[] lightnings;

        AudioSource audioSource;

        void OnEnable()
        {
            // Must stay before SetupLightning, because it assigns audioSource, which WaitForMusic
            // reads on the coroutine's first step, before any yield.
            SetupSun();
            SetupLightning();
        }


        /// <summary>
        /// Darkens the sun when disabled, so a cycle interrupted during the rise or peak does not
        /// leave the light on.
        /// </summary>
        void OnDisable() => sun.intensity = 0;

        #region  Lightnings

        void SetupLightning()
            => StartCoroutine(ShowLightningsEffect());

        System.Collections.IEnumerator ShowLightningsEffect()
        {
            yield return StartCoroutine(WaitForMusic());

            var toWait = lightningTime - audioSource.time;
            // Example: lightningTime 10 with the music at 12 s in a 60 s clip gives -2, which
            // wraps to 58 s, the next pass through the 10 s mark.
            toWait += toWait < 0 ? audioSource.clip.length : 0;

            yield return new WaitForSeconds(toWait);

            LightningsStrike();
            // Restarts the cycle, and the next wait is computed from the fresh playback time, so
            // the timing lines up with the next loop of the clip instead of adding up drift.
            StartCoroutine(ShowLightningsEffect());
        }

        void LightningsStrike()
        {
            for (int i = 0; i < lightnings.Length; i++)
                lightnings[i].Play();
        }

        #endregion

        #region  Sun

        void SetupSun()
        {
            audioSource = Controller.SoundsManager.MusicManager.musicSource;

            StartCoroutine(ShowSunEffect());
        }

        System.Collections.IEnumerator ShowSunEffect()
        {
            yield return StartCoroutine(WaitForMusic());

            var toWait = sunStartTime - audioSource.time;
            toWait += toWait < 0 ? audioSource.clip.length : 0;

            yield return new WaitForSeconds(toWait);

            yield return StartCoroutine(SunRise());
            yield return StartCoroutine(SunPeak());
            yield return StartCoroutine(SunHide());

            StartCoroutine(ShowSunEffect());
        }

        System.Collections.IEnumerator WaitForMusic()
        {
            // Polls once a second until the menu track is assigned and has moved past zero, so the
            // time arithmetic after it always works on a playing menu clip.
            while (audioSource.clip != MusicReferences.MusicMenu || audioSource.time <= 0)
                yield return new WaitForSeconds(1f);
        }

        System.Collections.IEnumerator SunRise()
        {
            var progress = 0f;
            var startTime = Time.time;

            // Ends once progress reaches 1, which Clamp01 guarantees after sunRisingTime has
            // elapsed. Intensity eases from 0 up to the pulsing peak value.
            while (!Mathf.Approximately(progress, 1))
            {
                var elapsed = Time.time - startTime;
                progress = Mathf.Clamp01(elapsed / sunRisingTime);

                sun.intensity = Mathf.LerpUnclamped(0, PeakSin(), Easing.Sinusoidal.InOut(progress));
                yield return null;
            }
        }

        System.Collections.IEnumerator SunPeak()
        {
            var progress = 0f;
            var startTime = Time.time;

            while (!Mathf.Approximately(progress, 1))
            {
                var elapsed = Time.time - startTime;
                progress = Mathf.Clamp01(elapsed / sunPeakTime);
                sun.intensity = PeakSin();
                yield return null;
            }
        }

        System.Collections.IEnumerator SunHide()
        {
            var progress = 0f;
            var startTime = Time.time;
            var initialIntensity = sun.intensity;

            while (!Mathf.Approximately(progress, 1))
            {
                var elapsed = Time.time - startTime;
                progress = Mathf.Clamp01(elapsed / sunHidingTime);

                // Fades from the live pulsing peak rather than a fixed value, so the start matches
                // where SunPeak left off.
                sun.intensity = Mathf.LerpUnclamped(PeakSin(), 0f, Easing.Sinusoidal.InOut(progress));
                yield return null;
            }

            // Sets an exact zero after the eased fade.
            sun.intensity = 0;
        }

        /// <summary>
        /// Pulses between 0.85 and 1.15, with a period of pi seconds because the angle is doubled.
        /// </summary>
        float PeakSin() => (Mathf.Sin(Time.time * 2f) * 0.15f) + 1;

        #endregion

        void OnDestroy() => StopAllCoroutines();
    }
}
