/*
 * Declares UniRx observable factories for frame ticks, the next frame, coroutines, timers and
 * intervals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace Rendania.Services {
  public interface IRXService : IService {
    IObservable<long> EveryUpdate();
    IObservable<UniRx.Unit> NextFrame();
    IObservable<T> FromCoroutine<T>(System.Func<IObserver<T>, System.Collections.IEnumerator> coroutine);
    /// <summary>
    /// Timer and Interval take seconds as a float, while TimerFrame counts whole frames.
    /// </summary>
    IObservable<long> Timer(float seconds);
    IObservable<long> Interval(float seconds);
    IObservable<long> TimerFrame(int frames);
  }
}
