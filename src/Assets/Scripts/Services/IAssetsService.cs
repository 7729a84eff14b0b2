/*
 * Declares a service exposing the concrete SoundReferences asset.
 */
using Rendania.ScriptableObjects;
using UnityEngine;

namespace Rendania.Services {
  public interface IAssetsService : IService {
    SoundReferences Sounds { get; }
  }
}
