/*
 * Drives the race-power button. Setup shows it only when powers are enabled for the map, syncs it
 * to the current turn and subscribes to turn and charge events, which ClearState removes again. On
 * AI turns the button is locked; on a player's turn it shows that race's icon, charge count and
 * charge progress, and it stays usable only while charges are above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Services;
using UnityEngine.Events;
using TMPro;

namespace Rendania.View {
    public class RacesPowerButton : LockableMB {
        public Button button;
        public TextMeshProUGUI countText;
        public Animator animator;
        public Image powerIcon;
        public ProgressBar progressBar;
        Faction lastUpdateFaction;
        int displayedCharges;

        public void Setup() {
            SetActive(MapModelService.PowersEnabled);
            OnNewTurn();
            AddListners();
        }

        void AddListners() {
            TurnService.OnNextTurn += OnNewTurn;
            RacesService.OnChargesChanged += OnChargesChanged;
            RefreshButtonListner(button, OnClick);
        }

        public void SetInteractable(bool enabled) {
            SwitchLock(this, !enabled);
        }

        /// <summary>
        /// Interactivity follows the lock state, which SetInteractable switches for this button.
        /// </summary>
        protected override void ValidateLock() => button.interactable = !IsLocked();

        void OnClick() {
            if (FactionService.IsCurrentAI()) return;
            SetInteractable(false);
            // The button stays locked while the power runs; afterwards it unlocks only if the
            // power was not completed and the turn is still a human one.
            RacesService.PowersManager.PowerButtonUsed((bool completed) => {
                SetInteractable(!completed && !FactionService.IsCurrentAI());
            });
        }

        void OnNewTurn() {
            if (!GamePlayService.IsGameOn) return;

            if (FactionService.IsCurrentAI())
                ShowAITurn();
            else
                ShowPlayerTurn();
        }

        void ShowAITurn() {
            SetInteractable(false);
        }

        void ShowPlayerTurn() {
            SetPowerIcon();
            UpdateChargesCounter(TurnService.Current);
            SetProgressToCurrentFaction();
        }

        void SetProgressToCurrentFaction() {
            progressBar.JumpTo(RacesService.GetPowerChargeProgress(TurnService.Current));
        }

        void SetPowerIcon() {
            powerIcon.sprite = AssetsReferences.GetPowerIconFor(
                RacesService.GetRace(TurnService.Current)
            );
        }

        /// <summary>
        /// Charge changes of AI-controlled factions leave the button untouched.
        /// </summary>
        void OnChargesChanged(Faction faction) {
            if (FactionService.AIControlled(faction)) return;
            UpdateChargesCounter(faction);
            UpdateChargesProgress(faction);
        }

        void UpdateChargesCounter(Faction faction) {
            var newCharges = RacesService.GetPowerCharges(faction);

            // Animate must run before lastUpdateFaction and displayedCharges are overwritten,
            // since it compares the new count with the previous values.
            Animate(newCharges);
            lastUpdateFaction = faction;
            SetCounter(newCharges);
            SetInteractable(newCharges > 0);
        }

        public void ClearState() {
            TurnService.OnNextTurn -= OnNewTurn;
            RacesService.OnChargesChanged -= OnChargesChanged;
            ResetLock();
        }

        void UpdateChargesProgress(Faction faction) {
            progressBar.AnimateTo(RacesService.GetPowerChargeProgress(faction));
        }

        /// <summary>
        /// ChargeUp plays only when the count rises for the faction shown last and it is that
        /// faction's turn, e.g. 1 to 2 on its own turn; Open tracks whether any charges remain.
        /// </summary>
        void Animate(int charges) {
            if (lastUpdateFaction == TurnService.Current
                && displayedCharges < charges
            ){
                animator.SetTrigger("ChargeUp");
            }

            animator.SetBool("Open", charges > 0);
        }

        void SetCounter(int charges) {
            displayedCharges = charges;
            countText.text = charges.ToString();
        }
    }
}
