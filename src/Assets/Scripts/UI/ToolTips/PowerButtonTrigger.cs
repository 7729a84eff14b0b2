/*
 * Tooltip trigger whose content depends on the race of the first human player, found through
 * FactionService and RacesService. It holds one ToolTipInfo per race and uses defaultSettings for
 * any other race.
 */
using Rendania.ScriptableObjects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View
{
    public class PowerButtonTrigger : ToolTipTrigger
    {
        public ToolTipInfo svarog;
        public ToolTipInfo devana;
        public ToolTipInfo nyja;
        public ToolTipInfo veles;

        public PowerButtonTrigger() : base()
        {

        }

        protected override ToolTipInfo GetSettings()
        {
            switch (GetRaceToShoww())
            {
                case Race.Svarog:
                    return svarog;
                case Race.Devana:
                    return devana;
                case Race.Nyja:
                    return nyja;
                case Race.Veles:
                    return veles;
                default:
                    return defaultSettings;
            }
        }

        private Race GetRaceToShoww()
        {
            // Looked up anew on each GetSettings call: once when the press starts and again when
            // the tooltip shows.
            return RacesService.GetRace(FactionService.GetFirstHumanPlayer());
        }
    }
}
