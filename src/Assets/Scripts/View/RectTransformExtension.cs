/*
 * Maps each AnchorPresets value to an anchor pair: one point for the corners, edges and centre, or
 * the whole 0 to 1 span for StretchAll.
 */
using UnityEngine;

public static class RectTransformExtension {
	// Anchors the rect to the given place of its parent (StretchAll: to the whole parent).
	public static void SetAnchor(this RectTransform rectTransform, AnchorPresets anchor) {
		Vector2 min, max;
		switch (anchor) {
			case AnchorPresets.TopLeft: min = max = new Vector2(0, 1); break;
			case AnchorPresets.TopCenter: min = max = new Vector2(0.5f, 1); break;
			case AnchorPresets.TopRight: min = max = new Vector2(1, 1); break;
			case AnchorPresets.MiddleLeft: min = max = new Vector2(0, 0.5f); break;
			case AnchorPresets.MiddleRight: min = max = new Vector2(1, 0.5f); break;
			case AnchorPresets.BottomLeft: min = max = new Vector2(0, 0); break;
			case AnchorPresets.BottomCenter: min = max = new Vector2(0.5f, 0); break;
			case AnchorPresets.BottomRight: min = max = new Vector2(1, 0); break;
			case AnchorPresets.StretchAll: min = Vector2.zero; max = Vector2.one; break;
			// MiddleCenter has no case of its own and lands here, as does any value outside the
			// enum: the centre (0.5, 0.5).
			default: min = max = new Vector2(0.5f, 0.5f); break;
		}
		// Only the anchors are set; pivot and offsets are left as they were.
		rectTransform.anchorMin = min;
		rectTransform.anchorMax = max;
	}
}
