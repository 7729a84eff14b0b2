using Rendania.Model.Direction;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // The director's dialog: a speaker says a text; a click anywhere on it closes it, releases the input it locked
    // and tells the director which popup closed (PopupClosedTrigger).
    public class DirectoryPopup : HexMB
    {
        public Button closeButton;
        public TextMeshProUGUI text;
        public TextMeshProUGUI speakerName;
        public Image speaker;
        public TextMeshProUGUI tapToContinue;

        string id;
        InputLock inputLock;

        public void Show(string id, string text, string speakerName, Sprite speakerSprite, InputLock inputLock)
        {
            this.id = id;
            this.inputLock = inputLock;
            RefreshButtonListner(closeButton, Close);
            this.text.text = GetText(text);
            this.speakerName.text = GetText(speakerName);
            speaker.sprite = speakerSprite;
            tapToContinue.text = GetText("Screens/TapToContinue");
            SetActive(true);
            SoundsManager.PlaySoundEffect(SoundReferences.DirectoryPopup);
        }

        public void Hide()
        {
            SetActive(false);
        }

        void Close()
        {
            SoundsManager.PlaySoundEffect(SoundReferences.DirectoryPopupClick);
            Hide();
            inputLock?.Release();
            Services.DirectoryPopupService.PopupClosed(id);
        }
    }
}
