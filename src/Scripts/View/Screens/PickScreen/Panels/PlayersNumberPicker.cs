/*
 * Radio group for the number of hot-seat players. It keeps one PlayersNumberSlot picked and
 * reports that slot's number to the panel. Setup unpicks every slot first, which clears their
 * picked flags so the final slots[0].Pick is not ignored, making the first slot's number the
 * default count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayersNumberPicker : HexMB
    {
        public List<PlayersNumberSlot> slots;

        MiddlePannelHotSeat pannel;
        PlayersNumberSlot current;

        public void Setup(MiddlePannelHotSeat pannel)
        {
            this.pannel = pannel;
            current = null;

            for (int i = 0; i < slots.Count; i++)
            {
                slots[i].Setup(this);
                slots[i].Unpick();
            }

            slots[0].Pick();
        }

        public void NumberPicked(PlayersNumberSlot slot)
        {
            if (current != null)
                current.Unpick();

            current = slot;
            // The panel enables the first number slots and disables the rest, then rechecks the
            // play button.
            pannel.PlayersNumberChanged(current.number);
        }
    }
}
