/*
 * Base lifecycle for services. Load waits until every service returned by GetLoadingBlockers
 * reports Loaded, then runs OnLoading. When OnLoading calls back, Loaded is set and the queued
 * init callbacks run once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rendania.Services {

  public abstract class Service : Serviceable, IService {

    public bool Loaded { get; private set; }

    readonly List<Action> loadingCallbacks = new List<Action>();
    bool loadingStarted;

    protected virtual List<IService> GetLoadingBlockers() {
      return new List<IService>();
    }

    public virtual void OnMapReady() { }

    public virtual void OnGameStart() { }

    public virtual void OnGameEnd() { }

    public virtual void OnSceneChange() { }

    public virtual void OnDestroy() { }

    protected virtual void OnLoading(Action onLoaded) {
      onLoaded();
    }

    /// <summary>
    /// Once loaded, a non-null action runs immediately instead of being queued.
    /// </summary>
    public void AddInitCallback(Action action) {
      if (Loaded && action != null) {
        action();
        return;
      }

      loadingCallbacks.Add(action);
    }

    public void RemoveInitCallback(Action action) {
      loadingCallbacks.Remove(action);
    }

    IService[] blockingServices;

    protected virtual int CountBlockers() {
      // The blocker array is built on the first count and reused afterwards.
      if (blockingServices == null)
        blockingServices = GetLoadingBlockers().ToArray();

      int blockers = 0;
      for (int i = 0; i < blockingServices.Length; i++)
        if (!blockingServices[i].Loaded)
          blockers++;

      return blockers;
    }

    /// <summary>
    /// A second call throws. While blockers are still loading, BlockerLoaded is registered on every
    /// listed blocker, and loading starts when the count reaches zero; blockers that are already
    /// loaded run it at once.
    /// </summary>
    public void Load(Action callback) {
      if (Loaded || loadingStarted)
        throw new Exception("Init called more then once on " + GetType().Name);

      AddInitCallback(callback);
      if (CountBlockers() == 0)
        Load();
      else {
        var blockingServices = GetLoadingBlockers();
        for (int i = 0; i < blockingServices.Count; i++)
          blockingServices[i].AddInitCallback(BlockerLoaded);
      }
    }

    void BlockerLoaded() {
      if (CountBlockers() == 0)
        Load();
    }

    void Load() {
      loadingStarted = true;
      try {
        InitThis();
      } catch (Exception e) {
        // An exception thrown before OnLoading's callback runs is logged, not rethrown, and leaves
        // Loaded false.
        Log.Exception(e);
      }
    }

    private void InitThis() {
      var startTime = Services.TimeService.DateTime;
      OnLoading(() => {
        Loaded = true;

        // The queue is copied and cleared before running, so callbacks can register more callbacks
        // without changing the list being iterated; those later ones run immediately because
        // Loaded is already true.
        List<Action> notifications = new List<Action>(loadingCallbacks);
        loadingCallbacks.Clear();
        notifications.ForEach(action => action());
      });
    }

  }
}
