/*
 * Declares a named-value store: checking BBLCondition objects, setting values, changing numbers by
 * a string amount, and resetting.
 */
using System;
using Rendania.Model.Direction;
using UnityEngine;
using UnityEngine.Events;

namespace Rendania.Services {
  public interface IDirectorBlackboard {
    bool IsValid(BBLCondition condition);

    void SetValue(String name, String value);

    void ChangeNumberValue(string name, string change);

    void Reset();
  }
}
