/*
 * Moves the camera between factions' saved or default positions with an eased coroutine, then
 * decides whether manual camera control is enabled. MoveTo cancels any running move, appends
 * VerifyMover to the completion callback and starts Move. Move finishes at once on short hops;
 * otherwise it clamps the target to the mover's bounds and interpolates. Positions stored with
 * SaveLastPositionFor are reused by ShowFaction. A missing or zero entry falls back to the map
 * centre on narrow maps, or else to the faction's origin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rendania.Services;
using Rendania.View;
using UnityEngine;

public class CameraManager : HexMB, ICameraManager {

  public CameraMover mover;
  public CameraZoom zoom;
  public float ZoomFactor => zoom.ZoomFactor;

 bool moving;

 Vector3 initialPosition;
 Dictionary<Faction, Vector3> lastZoomedPositions = new Dictionary<Faction, Vector3>(new FactionComparer());

 private void Awake() {
   initialPosition = transform.position;
 }

  public void ResetState() {
    mover.enabled = false;
    zoom.Stop();
    lastZoomedPositions.Clear();
  }

  public void ResetPosition() {
    transform.position = initialPosition;
  }

 public void ZoomOut() {
   zoom.ZoomOut();
 }

 public void ReturnToLastZoom(Action onComplete) {
   zoom.ZoomToLast(onComplete);
 }

 public void ShowFaction(Faction starting, Action onComplete) {
   MoveTo(GetLastPositionFor(starting), onComplete);
 }

 public void MoveTo(Vector3 position, Action onComplete) {
    // Cancelling a move in progress also drops its onComplete, which then never runs.
    StopAllCoroutines();
   // Delegates run in the order they were added, so VerifyMover runs after the caller's callback.
   onComplete += VerifyMover;
   StartCoroutine(Move(position, onComplete));
 }

 IEnumerator Move(Vector3 toMove, Action onComplete) {
   Vector3 clampedToMove = ClampPositionToMove(toMove);

   // The short-hop test uses the unclamped target. When it is close enough, the method waits one
   // frame and then completes without moving.
   if (DistanceToShort(toMove)) {
     yield return null;
     onComplete();
     moving = false;
     yield break;
   }

   yield return StartCoroutine(Move(clampedToMove, Settings.CameraAutoZoomFlatSpeed));

   moving = false;
   onComplete();
 }

 private bool DistanceToShort(Vector3 toMove) {
   // The threshold grows with zoom. At ZoomFactor 0 it equals CameraMinDistanceToMove; at 1 it is
   // half the map's physical size. Both axes must be under it.
   return Mathf.Abs(transform.position.x - toMove.x) < Mathf.Lerp(Settings.CameraMinDistanceToMove.x, MapService.MapPhysicalWidth/2f, zoom.ZoomFactor) &&
          Mathf.Abs(transform.position.y - toMove.y) < Mathf.Lerp(Settings.CameraMinDistanceToMove.y, MapService.MapPhysicalHeight/2f, zoom.ZoomFactor);
 }

 IEnumerator Move(Vector3 toMove, float speed) {
   var startTime = Time.time;
   // Duration scales with distance: 10 units at speed 5 takes 2 seconds. A zero distance ends the
   // move immediately.
   var duration = Vector3.Distance(transform.position, toMove) / speed;
   var startingPos = transform.position;
   var EasingFunc = Settings.CameraAutoZoomEasingFunc;

   if (duration <= 0) yield break;

   float elapsed = 0f;
   float fracJourney = 0f;
   float easedFrac = 0f;
   // Clamp01 makes fracJourney reach exactly 1 once elapsed time passes duration, which ends the
   // loop.
   while (!Mathf.Approximately(fracJourney, 1)) {
     elapsed = Time.time - startTime;
     fracJourney = Mathf.Clamp01(elapsed / duration);
     easedFrac = EasingFunc(fracJourney);
     transform.position = Vector3.Lerp(startingPos, toMove, easedFrac);
     yield return null;
   }
 }

 Vector3 ClampPositionToMove(Vector3 toMove) {
   return new Vector3(Mathf.Clamp(toMove.x, mover.lowerBound.x, mover.upperBound.x),
     Mathf.Clamp(toMove.y, mover.lowerBound.y, mover.upperBound.y),
     toMove.z);
 }

 Vector3 GetDefaultCameraByFaction(Faction faction) {
    // Maps narrower than 8 centre on the middle field: width 7, height 6 gives field (3, 3).
    if (MapService.MapWidth < 8) {
      return MapService.Map.GetField(MapService.MapWidth/2, MapService.MapHeight/2).Transform.position;
    }

   return FactionService.GetOriginFor(faction).Postion;
 }

 public void SaveLastPositionFor(Faction faction) {
   // Converting through Vector2 stores z as 0.
   lastZoomedPositions[faction] = new Vector2(transform.position.x, transform.position.y);
 }

 Vector3 GetLastPositionFor(Faction faction) {
   // A stored zero vector counts as no saved position.
   if (!lastZoomedPositions.ContainsKey(faction) || lastZoomedPositions[faction] == Vector3.zero) {
     return GetDefaultCameraByFaction(faction);
   }

   return lastZoomedPositions[faction];
 }

 void VerifyMover() {
   // Manual control is enabled only when not moving, and when either no game is running or the
   // current faction is not AI.
   mover.enabled = !moving && (!GamePlayService.IsGameOn || !FactionService.IsCurrentAI());
 }

 public void ForceStop() {
   // Stops a move without running its callback or VerifyMover.
   StopAllCoroutines();
 }

  GameObject IHexMB.gameObject => gameObject;
  Transform IHexMB.transform => transform;
}
