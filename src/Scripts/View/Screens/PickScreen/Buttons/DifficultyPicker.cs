/*
 * Keeps one DifficultyButton selected and forwards difficulty and hardcore changes to the
 * PickScreen, which passes them on to the play button. Setup resets the selection to the button at
 * defaultDiffButton and turns hardcore off, and each of these reports back through
 * DifficultyPicked and HardCoreChanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class DifficultyPicker : HexMB
    {
        public List<DifficultyButton> buttons;
        public HardcoreButton hardcoreButton;

        PickScreen pickScreen;
        DifficultyButton current;

        /// <summary>
        /// Not assigned in this class, so it stays 0 and the first button is the default.
        /// </summary>
        int defaultDiffButton;

        public void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
            current = null;

            // pickScreen must already be set here, because the buttons' Pick and Unpick calls
            // report straight back to it.
            hardcoreButton.Setup(this);

            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Setup(this);

                if (i != defaultDiffButton)
                {
                    buttons[i].Unpick();
                }
            }

            buttons[defaultDiffButton].Pick();
            hardcoreButton.Unpick();
        }

        public void DifficultyPicked(DifficultyButton button)
        {
            // Skips the unpick when the same button is clicked again, so its Picked animation is
            // not reversed.
            if (current != null && current != button)
                current.Unpick();

            current = button;
            pickScreen.DifficultyPicked(button.difficulty);
        }

        public void HardCoreChanged()
        {
            pickScreen.HardcoreChanged(hardcoreButton.IsHardcore());
        }

        public Difficulty GetPickedDifficulty() => current.difficulty;
    }
}
