/*
 * Points a screen-space arrow at a spot from a command: anchor, anchored position and z rotation.
 * It can hide itself after a delay. Each Show cancels any pending hide before scheduling a new
 * one, so an old timer cannot close a newer arrow.
 */
using Rendania.Direction;
using Rendania.Model.State;
using Rendania.Services;
using UnityEngine;

namespace Rendania.View
{
    public class UIArrow : HexMB
    {
        public RectTransform rectTransform;
        public GameObject container;
        public RectTransform rotationContainer;

        public void Show(Model.Direction.UIArrowCommand command)
        {
            SetUpHide(command);
            SetUpPosition(command);
            container.SetActive(true);
        }

        void SetUpHide(Model.Direction.UIArrowCommand command)
        {
            CancelInvoke(nameof(Hide));
            // A hideAfter of zero or less keeps the arrow until Hide or ClearState.
            if (command.hideAfter > 0)
                Invoke(nameof(Hide), command.hideAfter);
        }

        void SetUpPosition(Model.Direction.UIArrowCommand command)
        {
            // The anchor is set first because anchoredPosition is measured from the anchors.
            rectTransform.SetAnchor(command.anchor);
            rectTransform.anchoredPosition = command.position;
            // Only the inner container rotates, so the position is not affected.
            rotationContainer.rotation = Quaternion.Euler(new Vector3(0, 0, command.rotation));
        }

        public void Hide()
        {
            container.SetActive(false);
        }

        public void ClearState()
        {
            Hide();
        }
    }
}
