using Rendania.Model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // One goal in the goals popup: its text and icon, checked once completed.
    public class GoalSlot : HexMB
    {
        public TextMeshProUGUI text;
        public Image icon;
        public GameObject checkmark;

        public void Setup(GoalModel goal)
        {
            text.text = GetText(goal.text);
            icon.sprite = goal.icon;
            checkmark.SetActive(goal.stage == GoalStage.ShowingCompletion || goal.stage == GoalStage.Completed);
            SetActive(true);
        }
    }
}
