using System.Collections;
using System.Collections.Generic;
using Rendania.Model.Direction;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups
{
    // The map's goals (GoalsService): shown by the director or the goals button, closed by a click or after
    // hideAfter seconds; closing releases the input it locked and tells the director which popup closed.
    public class GoalsPopup : HexMB
    {
        public Button closeButton;
        public TextMeshProUGUI title;
        public Transform slotsParent;
        public GoalSlot slotPrefab;

        readonly List<GoalSlot> slots = new List<GoalSlot>();
        string id;
        InputLock inputLock;

        public void Show(string id, float hideAfter, List<Model.GoalModel> goals, InputLock inputLock)
        {
            this.id = id;
            this.inputLock = inputLock;
            RefreshButtonListner(closeButton, Close);
            title.text = GetText("Screens/Goals/Title");
            SetActive(true);
            ShowGoals(goals);
            SoundsManager.PlaySoundEffect(SoundReferences.GoalsPopup);

            StopAllCoroutines();
            if (hideAfter > 0)
                StartCoroutine(CloseAfter(hideAfter));
        }

        void ShowGoals(List<Model.GoalModel> goals)
        {
            while (slots.Count < goals.Count)
                slots.Add(Instantiate(slotPrefab, slotsParent));

            for (var i = 0; i < slots.Count; i++)
            {
                if (i < goals.Count)
                    slots[i].Setup(goals[i]);
                else
                    slots[i].SetActive(false);
            }
        }

        IEnumerator CloseAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Close();
        }

        public void Hide()
        {
            StopAllCoroutines();
            SetActive(false);
        }

        void Close()
        {
            Hide();
            inputLock?.Release();
            Services.DirectoryPopupService.PopupClosed(id);
        }
    }
}
