/*
 * Sound settings asset. It holds three volume levels and a city share, each limited to 0–1 in the
 * inspector, plus a result-popup music delay and a minimum size for fight music. Settings forwards
 * all of these values.
 */
using System;
using UnityEngine;

namespace Rendania.ScriptableObjects {
	[CreateAssetMenu(menuName = "Hex/Settings/SoundInfo")]
	public class SoundInfo : ScriptableObject {
		[Range(0f, 1f)]
		public float MusicVolume;
		[Range(0f, 1f)]
		public float AmbientVolume;
		[Range(0f, 1f)]
		public float SoundEffectsVolume;
		[Range(0.0f, 1f)]
		public float CitiesPercentageToChangeMusic;
		public float GameResultPopupMusicDelay;
		public int MinSizeForFightMusic;
	}
}
