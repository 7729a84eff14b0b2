/*
 * Shared contract for the pick screen's middle panels. It lets PickScreen treat the single-player
 * and hot-seat panels the same way when forwarding race picks and collecting the chosen races.
 */
using System.Collections.Generic;

namespace Rendania.View
{
    public abstract class MiddlePannel : HexMB
    {
        public abstract void Setup(PickScreen pickScreen);
        public abstract void RacePicked(Race race);
        public abstract List<Race> GetRaces();
    }
}
