/*
 * Keeps this game's copy of the map's goals and applies changes before showing them. OnMapReady
 * copies the goals so edits stay out of the map model. Each ShowGoalsPopup first moves goals out
 * of the stages that only last for one showing, then applies the given changes by goalId, then
 * hands the updated list to DirectoryPopupService.
 */
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public class GoalsService : Service, IGoalsService
    {
        private List<GoalModel> goals;


        public GoalsService() : base()
        {
        }


        public override void OnMapReady()
        {
            // Each goal is rebuilt with the GoalModel constructor, so stage changes here are made
            // on these objects, not on the model's own list.
            goals = CopyGoals(Services.MapModelService.Goals);
        }

        private List<GoalModel> CopyGoals(List<GoalModel> source)
        {
            var result = new List<GoalModel>();

            for (var i = 0; i < source.Count; i++)
            {
                result.Add(new GoalModel(source[i]));
            }

            return result;
        }


        public void ShowGoalsPopup(
            string popupId,
            float hideAfter,
            GoalModel[] goalsChanges,
            Model.Direction.InputLock inputLock)
        {
            UpdateGoals(goalsChanges);

            Services.DirectoryPopupService
                .ShowGoalsPopup(popupId, hideAfter, goals, inputLock);
        }


        private void UpdateGoals(GoalModel[] goalsChanges)
        {
            for (var i = 0; i < goals.Count; i++)
            {
                // The ShowingProgress and ShowingCompletion stages last for one popup; for example
                // a goal shown as ShowingCompletion becomes Completed before the next changes
                // apply.
                UpdateProgress(goals[i]);
            }

            for (int i = 0; i < goalsChanges.Length; i++)
            {
                UpdateGoal(goalsChanges[i]);
            }
        }

        private void UpdateProgress(GoalModel goal)
        {
            if (goal.stage == GoalStage.ShowingProgress)
            {
                goal.stage = GoalStage.Uncompleted;
            }

            if (goal.stage == GoalStage.ShowingCompletion)
            {
                goal.stage = GoalStage.Completed;
            }
        }

        private void UpdateGoal(GoalModel change)
        {
            var goal = GetGoal(change);

            // A completed goal ignores every later change, including a change back to an earlier
            // stage.
            if (goal.stage == GoalStage.Completed)
            {
                return;
            }

            goal.stage = change.stage;
            // A change with empty text or no icon keeps the goal's current text or icon.
            goal.text = string.IsNullOrEmpty(change.text) ? goal.text : change.text;
            goal.icon = change.icon == null ? goal.icon : change.icon;
        }

        private GoalModel GetGoal(GoalModel change)
        {
            for (int i = 0; i < goals.Count; i++)
            {
                if (goals[i].goalId == change.goalId)
                {
                    return goals[i];
                }
            }

            // An unknown goalId appends a new goal built from the change; the stage, text and icon
            // set on it afterwards come from the same change.
            return CreateNewGoal(change);
        }

        private GoalModel CreateNewGoal(GoalModel change)
        {
            var goal = new GoalModel(change);
            goals.Add(goal);
            return goal;
        }
    }
}
