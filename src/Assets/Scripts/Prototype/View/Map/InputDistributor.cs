using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Rendania.View {
    // Sits on a field's "Collider" child and hands the clicks it gets to whoever listens (FactionPicker).
    public class InputDistributor : HexMB {
        public readonly List<HexMB> pointerClick = new List<HexMB>();

        public override void OnPointerClicked(PointerEventData eventData) {
            // Iterates a copy so a listener may add or remove entries of pointerClick from inside
            // its own callback.
            foreach (var listener in pointerClick.ToArray())
                listener.OnPointerClicked(eventData);
        }
    }
}
