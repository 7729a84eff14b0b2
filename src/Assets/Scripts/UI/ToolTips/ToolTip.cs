/*
 * Shows one tooltip from a ToolTipInfo. Setup localizes the text and resets the scale. It then
 * places the box at the touch point, or at the mouse in the editor, shifted by the info's offset.
 */
using Rendania.ScriptableObjects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class ToolTip : HexMB
    {
        public TextMeshProUGUI textMesh;
        public RectTransform rectTransform;

        private ToolTipInfo settings;

        public void Setup(ToolTipInfo settings)
        {
            this.settings = settings;
            SetupText();
            SetupScale();
            SetupPosition();
        }

        private void SetupText()
        {
            textMesh.text = GetText(settings.text);
        }

        private void SetupScale()
        {
            transform.localScale = Vector2.one;
        }

        private void SetupPosition()
        {
            // On a device with no active touch, the position is left unchanged. In the editor it
            // always proceeds and uses the mouse.
            if (Input.touchCount <= 0 && !Application.isEditor)
            {
                return;
            }

            Vector2 touchPosition = GetTouchPosition();
            // The screen point becomes a world point on the tooltip's own rect plane, using the
            // main camera.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, touchPosition, Controller.MainCamera, out Vector3 worldPoint);
            rectTransform.position = worldPoint;

            rectTransform.anchoredPosition += CalculateOffset(touchPosition);
        }

        private Vector2 GetTouchPosition()
        {
            if(Application.isEditor)
            {
                return Input.mousePosition;
            }

            return Input.GetTouch(0).position;
        }

        private Vector2 CalculateOffset(Vector2 touchPosition)
        {
            return new Vector2(settings.positionOffset.x * GetXDir(touchPosition),
                settings.positionOffset.y * GetYDir(touchPosition));
        }

        private int GetXDir(Vector2 touchPosition)
        {
            // Each offset component is multiplied by 1 when the touch is in the left or lower half
            // of the screen and by -1 otherwise. A positive offset therefore points toward the
            // screen centre.
            return touchPosition.x < Screen.width / 2 ? 1 : -1;
        }

        private int GetYDir(Vector2 touchPosition)
        {
            return touchPosition.y < Screen.height / 2 ? 1 : -1;
        }
    }
}
