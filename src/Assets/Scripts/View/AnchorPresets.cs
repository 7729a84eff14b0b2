// Where a RectTransform is anchored inside its parent (RectTransform.SetAnchor).
public enum AnchorPresets {
	TopLeft,
	TopCenter,
	TopRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	BottomLeft,
	BottomCenter,
	BottomRight,
	StretchAll
}
