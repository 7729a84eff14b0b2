using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rendania.View
{
    // A button that ignores clicks while blocked (a tooltip shown over it blocks it, ToolTipTrigger.toBlock).
    public class HexButton : Button
    {
        public bool blocked;

        public override void OnPointerClick(PointerEventData eventData)
        {
            // A blocked click never reaches Button, so onClick listeners do not fire.
            if (blocked) return;
            base.OnPointerClick(eventData);
        }
    }
}
