/*
 * Shows a campaign chapter heading whose text is looked up from a label.
 */
using TMPro;
using UnityEngine;

namespace Rendania.View
{
    public class CampaignChapter : HexMB
    {
        public TextMeshProUGUI text;

        public void Setup(string label)
        {
            text.text = TextsService.GetText(label);
        }
    }
}
