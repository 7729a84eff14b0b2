/*
 * Reports gameplay, tutorial and campaign events to Unity Analytics, and turns analytics off when
 * running in the editor. Game start, result and stop events are skipped in multiplayer, while
 * tutorial and campaign events are sent in every mode. Each event's parameters come from one of
 * the Get...Parameters helpers. All of these helpers clear and refill the same shared dictionary,
 * so a returned dictionary holds its values only until the next helper call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Rendania.Services {
    public class AnalyticsService : Service, IAnalyticsService {

        /// <summary>
        /// A single reused parameter store. Every builder clears it first, so no value carries over
        /// from one event into the next. A caller must not keep the returned reference across
        /// another builder call.
        /// </summary>
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public AnalyticsService()
        {
            SwitchAnalytics();
        }

        /// <summary>
        /// This only ever disables analytics; outside the editor Analytics.enabled is left as it
        /// is.
        /// </summary>
        private void SwitchAnalytics()
        {
            if (Application.isEditor) {
                Analytics.enabled = false;
            }
        }

        public override void OnGameStart()
        {
            AnalyzeGameStart();
        }

        private void AnalyzeGameStart()
        {
            if (Services.GamePlaySettingsService.MultiPlayer) {
                return;
            }
            Analytics.CustomEvent("GameStart", GetGameStartParameters());
        }

        public void AnalyzeGameResult(bool playerWon)
        {
            if (Services.GamePlaySettingsService.MultiPlayer) {
                return;
            }
            // The builder runs again for the second event instead of reusing the first
            // dictionary's contents. This send uses a race-specific name, GameResult_ followed by
            // the race's string form, giving one event name per race.
            Analytics.CustomEvent("GameResult", GetGameEndParameters(playerWon));
            Analytics.CustomEvent("GameResult" + RaceToString(), GetGameEndParameters(playerWon));
        }

        public void RestartPushed()
        {
            // A stop is only reported while a single-player game is running, so pressing restart
            // or menu outside a game sends nothing.
            if (Services.GamePlaySettingsService.MultiPlayer || !Services.GamePlayService.IsGameOn) {
                return;
            }
            Analytics.CustomEvent("GameStopped", GetGameStoppedParameters("Restart"));
        }

        public void MenuPushed()
        {
            if (Services.GamePlaySettingsService.MultiPlayer || !Services.GamePlayService.IsGameOn) {
                return;
            }
            Analytics.CustomEvent("GameStopped", GetGameStoppedParameters("Menu"));
        }

        /// <summary>
        /// The tutorial and campaign events below use Unity's standard AnalyticsEvent helpers
        /// instead of named custom events, and they are sent even in multiplayer.
        /// </summary>
        public void TutorialStarted()
        {
            AnalyticsEvent.TutorialStart();
        }

        public void TutorialStep(int level)
        {
            AnalyticsEvent.TutorialStep(level, "Main Tutorial", GetTutorialProgressParameters());
        }

        public void TutorialCompleted()
        {
            AnalyticsEvent.TutorialComplete();
        }

        public void CampaignLevelStarted(int level)
        {
            AnalyticsEvent.LevelStart(level);
        }

        public void CampaignLevelFinished(int level)
        {
            AnalyticsEvent.LevelComplete(level, GetCampaignFinishedParameters());
        }

        private IDictionary<string, object> GetGameStartParameters()
        {
            parameters.Clear();
            parameters["Faction"] = Services.GameStatsService.PlayerFaction;
            parameters["Race"] = Services.RacesService.GetRace(Services.GameStatsService.PlayerFaction);
            parameters["Difficulty"] = Services.GamePlaySettingsService.Difficulty;
            return parameters;
        }

        /// <summary>
        /// This method is public, but it returns the shared dictionary, which the next builder call
        /// clears.
        /// </summary>
        public IDictionary<string, object> GetGameEndParameters(bool playerWon)
        {
            parameters.Clear();
            parameters["Result"] = ResultToString(playerWon);
            parameters["Faction"] = Services.GameStatsService.PlayerFaction;
            parameters["Race"] = Services.RacesService.GetRace(Services.GameStatsService.PlayerFaction);
            parameters["Difficulty"] = Services.GamePlaySettingsService.Difficulty;
            parameters["GameLenght"] = Services.GameStatsService.GameTime;
            parameters["PowerUsage"] = Services.GameStatsService.PowerUsage;
            return parameters;
        }

        private IDictionary<string, object> GetGameStoppedParameters(string source)
        {
            parameters.Clear();
            parameters["Faction"] = Services.GameStatsService.PlayerFaction;
            parameters["Race"] = Services.RacesService.GetRace(Services.GameStatsService.PlayerFaction);
            parameters["Difficulty"] = Services.GamePlaySettingsService.Difficulty;
            parameters["GameLenght"] = Services.GameStatsService.GameTime;
            parameters["Source"] = source;
            return parameters;
        }

        private IDictionary<string, object> GetTutorialProgressParameters()
        {
            parameters.Clear();
            parameters["GameLenght"] = Services.GameStatsService.GameTime;
            parameters["Moves"] = Services.TurnService.TurnCount;
            return parameters;
        }

        private IDictionary<string, object> GetCampaignFinishedParameters()
        {
            parameters.Clear();
            parameters["GameLenght"] = Services.GameStatsService.GameTime;
            parameters["Moves"] = Services.TurnService.TurnCount;
            return parameters;
        }

        /// <summary>
        /// String concatenation calls ToString on the race value returned for the player's faction.
        /// </summary>
        private string RaceToString()
        {
            return "_" + Services.RacesService.GetRace(Services.GameStatsService.PlayerFaction);
        }

        private string ResultToString(bool result)
        {
            return result ? "Win" : "Loose";
        }


    }
}
