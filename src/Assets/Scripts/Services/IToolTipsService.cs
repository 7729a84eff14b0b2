/*
 * Declares showing and hiding tooltips keyed by a UnityEngine.Object owner, plus a write-only
 * parent.
 */
using Rendania.ScriptableObjects;
using UnityEngine;

namespace Rendania.Services {
  public interface IToolTipsService : IService {
    Transform ToolTipsParent { set; }

    void ShowToolTip(Object owner, ToolTipInfo settings);

    void HideToolTip(Object owner);
  }
}
