using System;
using System.Collections;
using UnityEngine;

// Zooms the camera out to the whole map before a game (CameraManager.ZoomOut) and back to the zoom it had
// once the game starts (CameraManager.ReturnToLastZoom). ZoomFactor: 0 zoomed in, 1 zoomed out.
public class CameraZoom : HexMB {

  public Camera mainCamera;
  public CameraMover mover;

  public float ZoomFactor { get; private set; }

  float zoomedInSize;
  float lastZoomFactor;
  bool zoomedOut;

  void Awake() {
    zoomedInSize = mainCamera.orthographicSize;
  }

  public void ZoomOut() {
    if (!zoomedOut) {
      lastZoomFactor = ZoomFactor;
    }
    zoomedOut = true;
    ZoomTo(1f, null);
  }

  public void ZoomToLast(Action onComplete) {
    zoomedOut = false;
    ZoomTo(lastZoomFactor, onComplete);
  }

  public void Stop() {
    StopAllCoroutines();
  }

  void ZoomTo(float target, Action onComplete) {
    StopAllCoroutines();
    StartCoroutine(Zoom(target, onComplete));
  }

  IEnumerator Zoom(float target, Action onComplete) {
    var start = ZoomFactor;
    var duration = Mathf.Abs(ZoomedOutSize() - zoomedInSize) * Mathf.Abs(target - start) / Settings.CameraAutoZoomSpeed;
    var easing = Settings.CameraAutoZoomEasingFunc;
    var startTime = Time.time;
    var progress = 0f;

    while (progress < 1f) {
      progress = duration <= 0 ? 1f : Mathf.Clamp01((Time.time - startTime) / duration);
      Apply(Mathf.Lerp(start, target, easing(progress)));
      if (progress < 1f) {
        yield return null;
      }
    }

    onComplete?.Invoke();
  }

  void Apply(float factor) {
    ZoomFactor = factor;
    mainCamera.orthographicSize = Mathf.Lerp(zoomedInSize, ZoomedOutSize(), factor);
    mover.RedefineBounds(factor);
    UnitsService.AdjustToZoom(factor);
  }

  // The size at which the whole map fits on the screen.
  float ZoomedOutSize() {
    var map = mover.map.size;
    return Mathf.Max(zoomedInSize, map.y / 2f, map.x / 2f * Screen.height / Screen.width);
  }
}
