/*
 * Forwards game lifecycle events to the current map's game manager and drives the camera between
 * turns. IsGameOn becomes true after the manager's game start and false before its game end.
 * ShowNewTurn saves the camera position of the human faction whose turn ended and moves the camera
 * to the next human faction; AI turns continue with no camera move.
 */
using System;
using Rendania.Controller;
using UnityEngine;

namespace Rendania.Services
{
    public class GamePlayService : Service, IGamePlayService
    {
        public bool IsGameOn { get; private set; }


        public GamePlayService() : base()
        {
        }


        /// <summary>
        /// Read from the map model on each use, so it always follows the map currently loaded.
        /// </summary>
        IGameManager GameManager => Services.MapService.Model.GameManager;
        ICameraManager CameraManager => Controller.CameraManager;

        public override void OnMapReady()
        {
            GameManager.OnMapReady();

            CameraManager.ResetPosition();
            CameraManager.ZoomOut();
        }

        public override void OnGameStart()
        {
            GameManager.OnGameStart();

            IsGameOn = true;
        }

        public override void OnGameEnd()
        {
            IsGameOn = false;
            GameManager.OnGameEnd();

            CameraManager.ForceStop();
        }


        public void ShowNewTurn(Faction prev, Faction current, Action onComplete)
        {
            // Faction.None for prev is skipped, as is any AI faction, so only human turns save a
            // camera position.
            if (prev != Faction.None && !Services.FactionService.AIControlled(prev))
            {
                CameraManager.SaveLastPositionFor(prev);
            }

            if (!Services.FactionService.AIControlled(current))
            {
                CameraManager.ShowFaction(current, onComplete);
            }
            else
            {
                // AI turns call onComplete at once, so the caller goes on without waiting for a
                // camera move.
                onComplete.Invoke();
            }
        }

        public void MoveCameraToPlaneVector(Vector3 position, Action onComplete)
        {
            CameraManager.MoveTo(position, onComplete);
        }
    }
}
