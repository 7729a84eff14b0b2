/*
 * Declares showing goal changes from an array, where IDirectoryPopupService takes a List.
 */
using Rendania.Model;
using Rendania.Model.Direction;

namespace Rendania.Services {
  public interface IGoalsService : IService {
    void ShowGoalsPopup(string popupId, float hideAfter, GoalModel[] goalsChanges, InputLock inputLock);
  }
}
