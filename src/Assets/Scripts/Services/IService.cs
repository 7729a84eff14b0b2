/*
 * Declares the lifecycle shared by every service: loading with a callback, init callbacks, and
 * map, game, scene and destroy hooks.
 */
using System;

namespace Rendania.Services {
  public interface IService {

    bool Loaded { get; }

    void Load(Action callback);

    void AddInitCallback(Action action);

    void RemoveInitCallback(Action action);

    void OnMapReady();

    void OnGameStart();

    void OnGameEnd();

    void OnSceneChange();

    void OnDestroy();
  }
}
