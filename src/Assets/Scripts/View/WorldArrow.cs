/*
 * Points an arrow at a map field, placed at that field's transform plus a command offset and
 * rotated about z. It can hide after a delay. Show cancels a pending hide first so an earlier
 * timer cannot close the new arrow.
 */
using Rendania.Direction;
using Rendania.Model.State;
using Rendania.Services;
using UnityEngine;

namespace Rendania.View
{
    public class WorldArrow : HexMB
    {
        public GameObject container;
        public Transform rotationContainer;

        public void Show(Model.Direction.WorldArrowCommand command)
        {
            SetUpHide(command);
            SetUpPosition(command);
            container.SetActive(true);
        }

        void SetUpHide(Model.Direction.WorldArrowCommand command)
        {
            CancelInvoke(nameof(Hide));
            // A hideAfter of zero or less keeps the arrow until Hide or ClearState.
            if (command.hideAfter > 0)
                Invoke(nameof(Hide), command.hideAfter);
        }

        void SetUpPosition(Model.Direction.WorldArrowCommand command)
        {
            // The offset is in world space and is not rotated, because only the inner container
            // turns.
            transform.position = MapService.Map.GetField(command.field.x, command.field.y).Transform.position + command.offset;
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
