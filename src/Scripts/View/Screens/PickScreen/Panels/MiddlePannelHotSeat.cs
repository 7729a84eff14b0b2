/*
 * Hot-seat version of the pick screen's middle panel: a row of PlayerSlots, one for each local
 * player, plus a PlayersNumberPicker that sets how many are active. The race chosen in the
 * RacePicker is written into the selected slot. After every change, VerifySettings locks the play
 * button until each active slot has a race, then hands it the list of races. The number picker is
 * set up first, so slots are enabled before slot 0 is picked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.View
{
    public class MiddlePannelHotSeat : MiddlePannel
    {
        public List<PlayerSlot> slots;
        public PlayersNumberPicker numberPicker;

        PickScreen pickScreen;

        PlayerSlot current;

        public override void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;

            current = null;

            numberPicker.Setup(this);

            foreach (var slot in slots)
                slot.Setup(this);

            slots[0].Pick();
        }

        public override void RacePicked(Race race)
        {
            // current is null until a slot is picked. Setup picks slots[0], so race picks after
            // Setup always have a target.
            current.SetRace(race);
            VerifySettings();
        }

        public void PlayerSlotPicked(PlayerSlot slot)
        {
            if (current != null)
                current.Unpick();

            current = slot;
            VerifySettings();
        }

        public void PlayersNumberChanged(int players)
        {
            for (int i = 0; i < players; i++)
                slots[i].Enable();

            for (int i = players; i < slots.Count; i++)
                slots[i].Disable();

            // IndexOf gives -1 for a null current, so nothing moves before the first pick.
            // Example: with four slots and current at index 3, dropping to 2 players moves the
            // selection to index 1, the last active slot.
            if (slots.IndexOf(current) >= players)
                ForceCurrentUnpick();

            VerifySettings();
        }

        public Race GetPickedRace() => pickScreen.racePicker.GetPickedRace();

        void VerifySettings()
        {
            foreach (var slot in slots)
                if (slot.Active && !slot.Ready())
                {
                    pickScreen.playButton.Lock(this);
                    return;
                }

            // Races are passed before the release, so the button can set its own race lock when a
            // chosen race is unowned.
            pickScreen.playButton.RacesPicked(GetRaces());
            pickScreen.playButton.Release(this);
        }

        void ForceCurrentUnpick()
        {
            current.Unpick();
            // FindLast returns the highest active slot, which is slots[players - 1], because
            // Enable is applied to a leading run of slots.
            current = slots.FindLast(s => s.Active);
            current.Pick();
        }

        public override List<Race> GetRaces()
        {
            var res = new List<Race>();

            foreach (var s in slots)
                if (s.Active) res.Add(s.GetRace());

            return res;
        }
    }
}
