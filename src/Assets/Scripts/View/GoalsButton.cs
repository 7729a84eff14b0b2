/*
 * A goals button that is visible only on directed maps and can be locked like other inputs. A
 * click opens the on-demand goals popup with an empty goal list. It passes an input lock that is
 * already locked and blocks the map, the next-turn button, the power button and this button
 * itself.
 */
using Rendania.Model;
using Rendania.Model.Configs;
using Rendania.Model.Direction;
using Rendania.Model.State;
using Rendania.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class GoalsButton : LockableMB
    {
        public Button button;

        public void Start()
        {
            SetActive(MapService.IsDirected);
            AddButtonEvent(button, OnClick, false);
        }

        void OnClick()
        {
            Controller.Services.GoalsService.ShowGoalsPopup("OnDemand", -1, new GoalModel[0], CreateInputLock());
        }

        InputLock CreateInputLock()
        {
            var inputLock = new InputLock
            {
                map = true,
                nextTurn = true,
                powerButton = true,
                goalsButton = true
            };
            inputLock.Lock();
            return inputLock;
        }

        /// <summary>
        /// Interactable exactly when not locked.
        /// </summary>
        protected override void ValidateLock()
        {
            button.interactable = !IsLocked();
        }
    }
}
