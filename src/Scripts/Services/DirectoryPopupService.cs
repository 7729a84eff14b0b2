/*
 * Passes story and goal popups to the game canvas and records which popup was closed last. Both
 * popups are hidden on game end, and PopupClosed stores the id before notifying DirectorService.
 */
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public class DirectoryPopupService : Service, IDirectoryPopupService
    {
        public string LastClosed { get; private set; }


        public DirectoryPopupService() : base()
        {
        }


        public override void OnGameEnd()
        {
            Controller.GameCanvas.directoryPopup.Hide();
            Controller.GameCanvas.goalsPopup.Hide();
        }


        public void ShowDirectoryService(
            string id,
            string text,
            string speakerName,
            Sprite speakerSprite,
            Model.Direction.InputLock inputLock)
        {
            Controller.GameCanvas.directoryPopup
                .Show(id, text, speakerName, speakerSprite, inputLock);
        }

        public void ShowGoalsPopup(
            string id,
            float hideAfter,
            List<GoalModel> goals,
            Model.Direction.InputLock inputLock)
        {
            Controller.GameCanvas.goalsPopup
                .Show(id, hideAfter, goals, inputLock);
        }

        public void PopupClosed(string id)
        {
            // Stored first so LastClosed already holds this id when DirectorService.PopupClosed
            // runs.
            LastClosed = id;
            Services.DirectorService.PopupClosed();
        }
    }
}
