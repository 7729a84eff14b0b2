/*
 * On Start, registers this object's transform with ToolTipsService as the parent for tooltips.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class CanvasSpaceToolTipsParent : HexMB
    {
        public void Start()
        {
            ToolTipsService.ToolTipsParent = transform;
        }
    }
}
