/*
 * One player's seat in the hot-seat panel, holding that player's race and showing its icon.
 * Clicking picks the slot. A slot with no race takes the race currently selected in the
 * RacePicker, so a seat has a race once it is selected. Active records whether the slot is within
 * the chosen player count and is changed only by Enable and Disable.
 */
using Rendania.Model;
using Rendania.View;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayerSlot : HexMB
    {
        public Animator animator;
        public Button button;
        public Image icon;

        public bool Active { get; private set; }

        Race race;
        MiddlePannelHotSeat pannel;

        public void Setup(MiddlePannelHotSeat pannel)
        {
            this.pannel = pannel;
            // The race is cleared on each Setup, so seats start empty every time the panel is set
            // up, and Ready stays false until a race is set.
            race = Race.None;

            Unpick();
            AdjsutIcon();
            RefreshButtonListner(button, Pick);
        }

        public void SetRace(Race race)
        {
            this.race = race;
            AdjsutIcon();
        }

        public Race GetRace() => race;

        void AdjsutIcon()
        {
            icon.sprite = MenuGraphicReferences.Instance.GetIconFor(race);
        }

        public void Enable()
        {
            Active = true;
            button.interactable = true;
            animator.SetTrigger("Enabled");
        }

        public void Disable()
        {
            Active = false;
            button.interactable = false;
            animator.SetTrigger("Disabled");
        }

        public void Pick()
        {
            // The race must be set before the panel is notified, because PlayerSlotPicked runs
            // VerifySettings, which checks Ready on this slot.
            if (race == Race.None)
                SetRace(pannel.GetPickedRace());

            pannel.PlayerSlotPicked(this);
            animator.SetTrigger("Picked");
        }

        /// <summary>
        /// Only animates. The panel keeps track of which slot is current.
        /// </summary>
        public void Unpick() => animator.SetTrigger("Unpicked");

        public bool Ready() => race != Race.None;
    }
}
