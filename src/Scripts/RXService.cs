/*
 * Exposes UniRx observable factories behind the IRXService interface by forwarding each call to
 * UniRx.Observable, so callers can get frame, coroutine and timer streams without referring to
 * UniRx directly.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

namespace Rendania.Services {
  public class RXService : Service, IRXService {

    public IObservable<long> EveryUpdate() {
      return UniRx.Observable.EveryUpdate();
    }
    public IObservable<UniRx.Unit> NextFrame() {
      return UniRx.Observable.NextFrame();
    }
    public IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine) {
      return UniRx.Observable.FromCoroutine(coroutine);
    }
    public IObservable<long> TimerFrame(int frames) {
      return UniRx.Observable.TimerFrame(frames);
    }
    /// <summary>
    /// Seconds are turned into a TimeSpan before forwarding; Interval below does the same.
    /// </summary>
    public IObservable<long> Timer(float seconds) {
      return UniRx.Observable.Timer(TimeSpan.FromSeconds(seconds));
    }
    public IObservable<long> Interval(float seconds) {
      return UniRx.Observable.Interval(TimeSpan.FromSeconds(seconds));
    }
  }
}
