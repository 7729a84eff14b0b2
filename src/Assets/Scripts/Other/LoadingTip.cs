/*
 * Each time the object is enabled, shows the translation of a tip key picked by
 * Settings.RandomTip.
 */
using Rendania.Model;
using Rendania.Model.Configs;
using Rendania.Services;
using I2.Loc;
using TMPro;
using UnityEngine;

namespace Rendania.View
{
    public class LoadingTip : HexMB
    {
        public TextMeshProUGUI tipText;

        private void OnEnable()
        {
            tipText.text = LocalizationManager.GetTranslation(Settings.RandomTip);
        }
    }
}
