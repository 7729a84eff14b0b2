/*
 * The next-turn button also shows the turn number and moves left. Setup subscribes OnNewTurn,
 * which ClearState removes again. While it is the AI's turn, the button locks itself. A click is
 * ignored while a unit is acting or the AI is playing. Update rewrites the moves counter every
 * frame while the game is on.
 */
using Rendania.Model.Direction;
using Rendania.Services;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Rendania.View
{
    public class NextTurnButton : LockableMB
    {
        public Button nextButton;
        public TextMeshProUGUI turnsCounter;
        public TextMeshProUGUI movesCounter;
        public Animator animator;

        public void Setup()
        {
            InitButton();
            OnNewTurn();
            SetCounter("-");
            TurnService.OnNextTurn += OnNewTurn;
        }

        void InitButton()
        {
            nextButton.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            // Ending a turn mid-action or during an AI turn is refused.
            if (SelectorService.UnitInAction() || FactionService.IsCurrentAI())
                return ;
            TurnService.FinishTurn();
        }

        protected override void ValidateLock()
        {
            nextButton.interactable = !IsLocked();
        }

        void OnNewTurn()
        {
            if (!GamePlayService.IsGameOn)
                return;

            // Locks the button for AI turns and unlocks it for the player's.
            SwitchLock(this, FactionService.IsCurrentAI());
            SetTurnCounter();
            AnimateTurn();
        }
        void Update()
        {
            if (!GamePlayService.IsGameOn)
                return;

            SetCounter(GetMovesText());
        }

        string GetMovesText()
        {
            // For example, 3 moves left shows "3", while 0 or fewer, or an AI turn, shows "-".
            if (FactionService.IsCurrentAI() || TurnService.MovesLeft() <= 0)
                return "-";
            return TurnService.MovesLeft().ToString();
        }

        public void ClearState()
        {
            ResetLock();
            TurnService.OnNextTurn -= OnNewTurn;
            AnimateIdle();
            SetCounter("-");
        }

        void AnimateIdle()
        {
            animator.SetTrigger("Idle");
        }

        void SetCounter(string text)
        {
            // Assigns only on change, so an unchanged count does not reset the text every frame.
            if (movesCounter.text != text)
                movesCounter.text = text;
        }

        void AnimateTurn()
        {
            animator.SetTrigger(FactionService.IsCurrentAI() ? "AITurn" : "PlayerTurn");
        }

        void SetTurnCounter()
        {
            turnsCounter.text = TurnService.TurnCount.ToString();
        }
    }
}
