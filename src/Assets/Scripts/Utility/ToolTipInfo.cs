/*
 * Tooltip description asset: its text, the prefab to show, a position offset and a trigger time of
 * 1.5 by default.
 */
using Rendania.Controller;
using Rendania.View;
using I2.Loc;
using UnityEngine;

namespace Rendania.ScriptableObjects {
	[CreateAssetMenu(menuName = "Hex/ToolTip")]
	public class ToolTipInfo : ScriptableObject  {
		public string text;
		public ToolTip prefab;
		public Vector2 positionOffset;
		public float triggerTime = 1.5f;
	}
}
