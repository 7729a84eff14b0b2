/*
 * Shows one ranked score as its number plus a difficulty icon from AssetsReferences. A null score
 * hides the slot instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    public class ScoreSlot : HexMB
    {


        public Image icon;
        public TextMeshProUGUI text;

        public void SetUp(Model.RankedScoreState score)
        {
            // A null score hides the slot and returns before any field is read, so the previous
            // text and sprite are left unchanged.
            if(score == null)
            {
                SetActive(false);
                return;
            }

            SetText(score);
            SetIcon(score);
        }

        private void SetText(Model.RankedScoreState score)
        {
            text.text = score.score.ToString();
        }

        private void SetIcon(Model.RankedScoreState score)
        {
            icon.sprite = AssetsReferences.GetIconFor(score.difficulty);
        }

    }
}
