/*
 * Fires once every trigger id in triggers appears in the director's executed list; an empty array
 * fires as soon as the base check passes.
 */
using System.Collections.Generic;

namespace Rendania.Model.Direction
{
    public class TriggersExecutedTrigger : MapTriggerModel
    {
        public int[] triggers;

        protected override bool ShouldTrigger()
        {
            if(!base.ShouldTrigger()) return false;

            return AllTriggersExectuted(Services.DirectorService.ExecutedTriggers);
        }

        private bool AllTriggersExectuted(List<int> exectuted)
        {
            for (int i = 0; i < triggers.Length; i++)
            {
                if(!exectuted.Contains(triggers[i]))
                    return false;
            }

            return true;
        }
    }
}
