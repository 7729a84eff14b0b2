using UnityEngine;

namespace Rendania.Model {

  /// <summary>
  /// Asset holding a prefab plus the local rotation and offset to place it with.
  /// </summary>
  public class CustomElementModel : SO {
    public GameObject prefab;

    /// <summary>
    ///   Prefab's rotation is Eulers angle rotation (X,Y,Z) for local gameobject (not world).
    /// </summary>
    public Vector3 rotation;

    /// <summary>
    ///   Position is local vector for parent hmb.
    /// </summary>
    public Vector3 position;
  }
}
