/*
 * The camera calls the game makes: resets, zooming out and back, and moves that call back once
 * done.
 */
using System;
using UnityEngine;

public interface ICameraManager : IHexMB {
  float ZoomFactor { get; }

  void ResetState();
  void ResetPosition();
  void ZoomOut();
  void ReturnToLastZoom(Action onComplete);
  void ShowFaction(Faction starting, Action onComplete);
  void MoveTo(Vector3 position, Action onComplete);
  void SaveLastPositionFor(Faction faction);
  void ForceStop();
}
