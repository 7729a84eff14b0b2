/*
 * One difficulty option on the pick screen. A click plays its picked animation, tells the owning
 * DifficultyPicker, and plays a sound for that difficulty. Setup must be called before any click,
 * because Pick uses the picker.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class DifficultyButton : HexMB
    {
        public Button button;
        public Animator animator;
        public Difficulty difficulty;

        DifficultyPicker difficultyPicker;

        public void Setup(DifficultyPicker difficultyPicker)
        {
            this.difficultyPicker = difficultyPicker;
            RefreshButtonListner(button, OnClick);
        }

        void OnClick()
        {
            Pick();
            SoundsManager.PlaySoundEffect(SoundReferences.GetDifficultySoundFor(difficulty));
        }

        /// <summary>
        /// The opposite trigger is reset first, so a pending Unpicked cannot fire after Picked. The
        /// picker also calls this during setup, which is why the sound is played only from OnClick.
        /// </summary>
        public void Pick()
        {
            animator.ResetTrigger("Unpicked");
            animator.SetTrigger("Picked");
            difficultyPicker.DifficultyPicked(this);
        }

        public void Unpick()
        {
            animator.ResetTrigger("Picked");
            animator.SetTrigger("Unpicked");
        }
    }
}
