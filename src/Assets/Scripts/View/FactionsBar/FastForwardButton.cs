/*
 * Lets the player speed up AI turns by raising Time.timeScale. The fastForward choice persists
 * across turns, so each AI turn restores the chosen speed. Player turns disable the button and
 * reset the scale to 1. Update resets everything once the game is no longer on.
 */
using Rendania.Services;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class FastForwardButton : HexMB
    {
        public Animator animator;

        public Button button;

        bool fastForward;

        /// <summary>
        /// The new modifier hides an inherited member named Start.
        /// </summary>
        new void Start()
        {
            button.onClick.AddListener(OnClick);
            TurnService.OnNextTurn += OnNextTurn;
        }

        void OnDestroy()
        {
            if (Controller == null)
                return;
            // Restores the normal time scale so it does not stay raised after the button is gone.
            SetNormal();
            TurnService.OnNextTurn -= OnNextTurn;
        }

        void Update()
        {
            // After a reset, both conditions are false, so the reset is not repeated each frame.
            if (fastForward || button.interactable)
            {
                if (!GamePlayService.IsGameOn)
                {
                    fastForward = false;
                    Switch(false);
                    SetNormal();
                }
            }
        }

        void OnClick()
        {
            fastForward = !fastForward;

            if (fastForward)
                SetFastForward();
            else
                SetNormal();
        }

        void SetFastForward()
        {
            animator.SetBool("Fast", true);
            // Time.timeScale is global and affects every scaled timer and animation.
            Time.timeScale = Settings.FastForwardScale;
        }

        void SetNormal()
        {
            animator.SetBool("Fast", false);
            Time.timeScale = 1f;
        }

        void OnNextTurn()
        {
            if (!FactionService.IsCurrentAI())
                PlayerTurn();
            else
                AITurn();
        }

        /// <summary>
        /// The button is disabled during player turns, which always run at normal speed.
        /// </summary>
        void PlayerTurn()
        {
            Switch(false);
            SetNormal();
        }

        void AITurn()
        {
            Switch(true);
            if (fastForward)
                SetFastForward();
            else
                SetNormal();
        }

        void Switch(bool enabled)
        {
            button.interactable = enabled;
            animator.SetBool("Enabled", enabled);
        }
    }
}
