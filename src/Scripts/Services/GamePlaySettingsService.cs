/*
 * Holds the options picked for the next match: multiplayer flag, number of human players,
 * difficulty and a race for each of four player slots. Reset replaces them all with the defaults.
 */
using System.Collections.Generic;

namespace Rendania.Services
{
    public class GamePlaySettingsService : Service, IGamePlaySettingsService
    {
        public class GamePlaySettings
        {
            public bool multiplayer;
            public int humanPlayers;
            public Difficulty difficulty;
            public List<Race> races;

            /// <summary>
            /// Defaults: one human player, multiplayer off, the enum's default difficulty and four
            /// slots all set to Svarog.
            /// </summary>
            public GamePlaySettings()
            {
                humanPlayers = 1;
                races = new List<Race>()
                {
                    Race.Svarog,
                    Race.Svarog,
                    Race.Svarog,
                    Race.Svarog
                };
            }
        }

        private GamePlaySettings settings;

        public GamePlaySettingsService() : base()
        {
            settings = new GamePlaySettings();
        }


        public void Reset()
        {
            // A new object replaces the old one rather than changing its fields, so all options
            // return to default together.
            settings = new GamePlaySettings();
        }


        public int HumanPlayers { get => settings.humanPlayers; set => settings.humanPlayers = value; }
        public bool MultiPlayer { get => settings.multiplayer; set => settings.multiplayer = value; }
        public Difficulty Difficulty { get => settings.difficulty; set => settings.difficulty = value; }

        public void SetRaceFor(int playerIndex, Race race)
        {
            // playerIndex must be 0 to 3 for the four default slots; other values make the list
            // indexer throw ArgumentOutOfRangeException.
            settings.races[playerIndex] = race;
        }

        public Race GetRaceFor(int playerIndex)
        {
            return settings.races[playerIndex];
        }
    }
}
