/*
 * One option in the player-count picker, carrying in number the count it stands for.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayersNumberSlot : HexMB
    {
        public Animator animator;
        public Button button;
        public int number;
        bool picked;
        PlayersNumberPicker picker;

        public void Setup(PlayersNumberPicker picker)
        {
            this.picker = picker;
            RefreshButtonListner(button, Pick);
        }

        public void Pick()
        {
            // Clicking a count that is already picked does nothing, so the panel is not notified
            // again. Unpick clears the flag so the slot can be picked later.
            if (picked) return;
            picked = true;

            animator.ResetTrigger("Unpicked");
            animator.SetTrigger("Picked");
            picker.NumberPicked(this);
        }

        public void Unpick()
        {
            picked = false;

            animator.ResetTrigger("Picked");
            animator.SetTrigger("Unpicked");
        }
    }
}
