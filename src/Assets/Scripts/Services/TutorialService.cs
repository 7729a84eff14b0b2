/*
 * Decides whether the first campaign chapter still has an unfinished map and, if so, sends startup
 * into it. Loading waits for the player state service, then queues the first unfinished map as the
 * map request. GetSceneToLoad returns either the menu loader or a loader that opens the game scene
 * and reports the tutorial start to analytics.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public class TutorialsService : Service, ITutorialsService
    {
        protected override List<IService> GetLoadingBlockers()
        {
            var blockers = new List<IService>();
            blockers.Add(Services.PlayerStateService);
            return blockers;
        }

        protected override void OnLoading(Action onLoaded)
        {
            CheckForTutorial();
            onLoaded();
        }

        private void CheckForTutorial()
        {
            var tutorial = GetNextTutorial();
            if (tutorial == null) return;

            Services.MapService.SetMapRequest(tutorial);
        }

        public Action GetSceneToLoad()
        {
            return IsTutorialFinished() ? Controller.SceneLoader.ShowMenu : (Action)LoadTutorial;
        }

        private void LoadTutorial()
        {
            Controller.SceneLoader.ShowGame();
            Services.AnalyticsService.TutorialStarted();
        }

        /// <summary>
        /// The tutorial counts as finished once the first chapter has no unfinished map left.
        /// </summary>
        public bool IsTutorialFinished()
        {
            return GetNextTutorial() == null;
        }

        private MapModel GetNextTutorial()
        {
            return Services.CampaignService.GetFirstUnfinishedMap(Settings.CampaignChapters[0]);
        }
    }
}
