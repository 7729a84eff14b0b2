/*
 * Declares the use of each race's power with an onComplete callback, the power button's use, a
 * hook for after a use, and the last usage.
 */
using System;

namespace Rendania.Services {
  public interface IRacesPowersManager {
    Action OnPowerUsed { get; set; }
    PowerUsage LastPowerUsage { get; }

    void PowerButtonUsed(Action<bool> onComplete);
    void UseSvarogPower(Action onComplete);
    void UseDevanaPower(Action onComplete);
    void UseNyjaPower(Action onComplete, IUnit unit);
    void UseVelesPower(Action onComplete, IField cityField);
  }
}
