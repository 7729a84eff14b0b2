/*
 * Asset holding the loading-screen tips; Settings.RandomTip picks one of them at random on each
 * read.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects {
	[CreateAssetMenu(menuName = "Hex/Settings/Tips")]
	public class TipsInfo : ScriptableObject {
		public string[] tips;
	}
}
