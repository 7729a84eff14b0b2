/*
 * A goal's four stages, from uncompleted through showing progress and completion to completed.
 */
namespace Rendania.Model {
  public enum GoalStage {
    Uncompleted,
    ShowingProgress,
    ShowingCompletion,
    Completed
  }
}
