/*
 * Keeps per-match figures: start time, power usage and the human player's faction. They are
 * created on game start; until then the properties that read stats have nothing to read. At game
 * end the result and power usage are passed to PlayerStateService, except on campaign maps.
 */
using UnityEngine;

namespace Rendania.Services
{
    public class GameStatsService : Service, IGameStatsService
    {
        private class GameStats
        {
            public float startTime;
            public int powerUsage;
            public Faction playerFaction;
        }

        private GameStats stats;


        public GameStatsService() : base()
        {

        }

        /// <summary>
        /// Uses unscaled time, so changes to the time scale do not alter the measured length of the
        /// game.
        /// </summary>
        public float GameTime { get => Time.unscaledTime - stats.startTime; }

        public int PowerUsage
        {
            get => stats.powerUsage;
            set => stats.powerUsage = value;
        }

        public Faction PlayerFaction
        {
            get => stats.playerFaction;
            private set => stats.playerFaction = value;
        }


        public override void OnGameStart()
        {
            stats = new GameStats();
            stats.startTime = Time.unscaledTime;
            // Takes the first faction from GetHumanPlayers; with none, indexing the empty list
            // throws.
            stats.playerFaction = Services.FactionService.GetHumanPlayers()[0];
        }

        public void GameFinished(bool playerWon)
        {
            if (!Services.MapService.IsCampaignMap)
            {
                Services.PlayerStateService.GameFinished(playerWon, PowerUsage);
            }
        }
    }
}
