/*
 * Plays a banner animation and a sound at the start of each turn taken by a non-AI faction,
 * subscribing in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;

namespace Rendania.View
{
    public class YourTurnBanner : HexMB
    {
        public Animator animator;

        void Start()
        {
            TurnService.OnNextTurn += OnNextTurn;
        }

        private void OnDestroy()
        {
            // Skips unsubscribing when the controller no longer exists.
            if (Controller == null)
                return;
            TurnService.OnNextTurn -= OnNextTurn;
        }

        void OnNextTurn()
        {
            if (!FactionService.IsCurrentAI())
                ShowBanner();
        }

        void ShowBanner()
        {
            animator.SetTrigger("Show");
            SoundsManager.PlaySoundEffect(SoundReferences.YourTurn);
        }
    }

}
