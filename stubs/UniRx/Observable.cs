// Stand-in for UniRx's Observable sources (EveryUpdate, NextFrame, TimerFrame, Timer, Interval, FromCoroutine) on the
// engine stand-in's frames: each source ticks in the Update phase (Engine.Updated); Timer and Interval count scaled game
// time (Time.time), as UniRx's default MainThreadScheduler does. Operators come from System.Reactive.
using System;
using System.Collections;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx {
  public static class Observable {
    public static IObservable<long> EveryUpdate() => EachFrame<long>(() => {
      long count = 0;
      return o => { o.OnNext(count++); return true; };
    });

    public static IObservable<Unit> NextFrame() => EachFrame<Unit>(() => o => Last(o, Unit.Default));

    public static IObservable<long> TimerFrame(int frames) => frames <= 0 ? Rx.Return(0L) : EachFrame<long>(() => {
      int count = 0;
      return o => ++count < frames || Last(o, 0L);
    });

    public static IObservable<long> Timer(TimeSpan dueTime) => EachFrame<long>(() => {
      float due = Time.time + (float)dueTime.TotalSeconds;
      return o => Time.time < due || Last(o, 0L);
    });

    public static IObservable<long> Interval(TimeSpan period) => EachFrame<long>(() => {
      float step = (float)period.TotalSeconds, due = Time.time + step;
      long count = 0;
      return o => {
        if (Time.time >= due) { due += step; o.OnNext(count++); }
        return true;
      };
    });

    // Runs the coroutine on a hidden host object, as UniRx runs it on its MainThreadDispatcher; disposing stops it.
    public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine) => Rx.Create<T>(o => {
      var host = Dispatcher.Host;
      var running = host.StartCoroutine(coroutine(o));
      return () => { if (host != null) host.StopCoroutine(running); };
    });

    // UniRx has Where in its own namespace; callers import only UniRx (Subscribe comes from System).
    public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);

    static bool Last<T>(IObserver<T> o, T value) {
      o.OnNext(value);
      o.OnCompleted();
      return false;
    }

    // Each subscription gets its own step (made by newStep at subscribe time) and runs it once a frame until it returns
    // false or the subscription is disposed; a step that throws is logged and stops, like a failing coroutine in Unity.
    static IObservable<T> EachFrame<T>(Func<Func<IObserver<T>, bool>> newStep) => Rx.Create<T>(o => {
      var step = newStep();
      bool live = true;
      Action tick = null;
      void Stop() { live = false; Engine.Updated -= tick; }
      tick = () => {
        if (!live) return;
        try { if (!step(o)) Stop(); }
        catch (Exception e) { Stop(); Debug.LogException(e); }
      };
      Engine.Updated += tick;
      return Stop;
    });

    class Dispatcher : MonoBehaviour {
      static Dispatcher host;

      public static Dispatcher Host {
        get {
          if (host == null) {
            var go = new GameObject("MainThreadDispatcher");
            DontDestroyOnLoad(go);
            host = go.AddComponent<Dispatcher>();
          }
          return host;
        }
      }
    }
  }
}
