using UnityEngine;

namespace Rendania.AI.Actions {
  // What using a race's power is worth now (AIPower.GetPowerOpportunity); the AI uses it when worth more than its best move.
  public class AIPowerAnalysis {
    public readonly int value;
    public readonly int minValue;
    public readonly IField optionalTarget;
    public Vector3 placeToShow;

    public AIPowerAnalysis(int value, int minValue, IField optionalTarget) {
      this.value = value;
      this.minValue = minValue;
      this.optionalTarget = optionalTarget;
    }

    public bool WorthUsing => value >= minValue;

    public override string ToString() {
      return $"power({value}/{minValue}) : {optionalTarget}";
    }
  }
}
