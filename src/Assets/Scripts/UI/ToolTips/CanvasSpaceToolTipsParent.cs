using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class CanvasSpaceToolTipsParent : HexMB
    {
        public CanvasSpaceToolTipsParent()
        {
        }

        public void Start()
        {
            ToolTipsService.ToolTipsParent = transform;
        }
    }
}
