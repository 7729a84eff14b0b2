using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // The settings popup of the menu: sound and music on or off, kept in the prefs.
    [Prefab("Prefabs/Popups/MenuPopup")]
    public class MenuPopup : Popup
    {
        public Toggle soundToggle;
        public Toggle musicToggle;
        public Button closeButton;

        void Awake()
        {
            soundToggle.isOn = !PrefsService.GetBool(Prefs.SoundDisabled);
            musicToggle.isOn = !PrefsService.GetBool(Prefs.MusicDisabled);
            soundToggle.onValueChanged.AddListener(on => Switch(Prefs.SoundDisabled, on));
            musicToggle.onValueChanged.AddListener(on => Switch(Prefs.MusicDisabled, on));
            AddButtonEvent(closeButton, Close);
        }

        void Switch(string disabledPref, bool on)
        {
            PrefsService.SetBool(disabledPref, !on);
            SoundsManager.AdjustVolume();
        }
    }
}
