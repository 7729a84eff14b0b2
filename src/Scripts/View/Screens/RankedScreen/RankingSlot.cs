/*
 * One row of the ranking window, filling in the name, score, place, and race, faction and
 * difficulty icons from a RankedScore. A null or zero score shows dashes instead.
 */
using Rendania.Controller;
using Rendania.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Screens.RankedScreen
{
    public class RankingSlot : HexMB
    {
        public  TextMeshProUGUI playerName;
        public  TextMeshProUGUI score;
        public TextMeshProUGUI place;
        public Image race;
        public Image flag;
        public Image difficulty;

        public void Setup(Model.RankedScore score)
        {
            SetupScore(score);

            gameObject.SetActive(true);
        }

        void SetupScore(Model.RankedScore rankedScore)
        {
            if(rankedScore == null || rankedScore.Score == 0)
            {
                SetupNoScore();
                return;
            }

            playerName.text = rankedScore.PlayerName;
            score.text = rankedScore.Score.ToString();
            // The place is the row's sibling index minus one, for example sibling index 3 shows 2.
            place.text = (transform.GetSiblingIndex() - 1).ToString();
            // Race, faction and difficulty are stored as numbers and cast to their enums to look
            // up the icons.
            race.sprite = MenuGraphicReferences.Instance.GetIconFor((Race)rankedScore.Race);
            flag.sprite = MenuGraphicReferences.Instance.GetRankingIconFor((Faction)rankedScore.Faction);
            difficulty.sprite = AssetsReferences.GetIconFor((Difficulty)rankedScore.Difficulty);
            
        }

        void SetupNoScore()
        {
            // The no-score row sets the Easy difficulty icon and leaves place, race and flag
            // unchanged.
            playerName.text = "-";
            score.text = "-";
            difficulty.sprite = AssetsReferences.GetIconFor(Difficulty.Easy);
        }
    }
}
