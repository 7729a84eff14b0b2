/*
 * Toggle for hardcore mode. Each click flips the Picked flag, plays the matching animation and
 * asks the DifficultyPicker to pass the new state upward. Pick and Unpick notify even when the
 * state does not change, so the pick screen gets a value right after Setup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class HardcoreButton : HexMB
    {
        public Button button;
        public Animator animator;

        bool Picked;
        DifficultyPicker difficultyPicker;

        public void Setup(DifficultyPicker difficultyPicker)
        {
            this.difficultyPicker = difficultyPicker;
            RefreshButtonListner(button, Click);
        }

        void Click()
        {
            // The click only toggles. Pick and Unpick are also public, so the picker can force a
            // state during setup.
            if (Picked) Unpick();
            else Pick();
        }

        public void Pick()
        {
            Picked = true;
            animator.SetTrigger("Picked");
            difficultyPicker.HardCoreChanged();
        }

        public void Unpick()
        {
            Picked = false;
            animator.SetTrigger("Unpicked");
            difficultyPicker.HardCoreChanged();
        }

        public bool IsHardcore() => Picked;
    }
}
