/*
 * Declares showing speaker and goals popups identified by string ids, each taking an InputLock. It
 * also records the id that was closed last.
 */
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services {
  public interface IDirectoryPopupService : IService {
    string LastClosed { get; }

    void PopupClosed(string id);

    void ShowDirectoryService(string id, string text, string speakerName, Sprite speakerSprite,
      InputLock inputLock);

    void ShowGoalsPopup(string id, float hideAfter, List<GoalModel> goals, InputLock inputLock);
  }
}
