/*
 * Popup that reads a nickname from an input field. When the save button is pressed, it stores a
 * non-empty entry through PlayerStateService and then hides itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    public class NickPicker : HexMB
    {
        public TMP_InputField inputField;
        public Button saveButton;

        public void Start()
        {
            AddButtonEvent(saveButton, TrySave);
        }

        public void TrySave()
        {
            // Empty or null text leaves the popup open and saves nothing.
            if(!IsValid(inputField.text))
            {
                return;
            }

            PlayerStateService.SetNewNick(inputField.text);
            SetActive(false);
        }

        private bool IsValid(string input)
        {
            return !string.IsNullOrEmpty(input);
        }
    }

}
