/*
 * Declares a game-running flag, a turn change and a camera move, with both of the last two ending
 * through onComplete.
 */
using System;
using UnityEngine;

namespace Rendania.Services {
  public interface IGamePlayService : IService {
    bool IsGameOn { get; }

    void ShowNewTurn(Faction prev, Faction current, Action onComplete);

    void MoveCameraToPlaneVector(Vector3 position, Action onComplete);
  }
}
