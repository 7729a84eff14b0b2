/*
 * Result of testing one action for one unit, sortable best first.
 */
using System;

namespace Rendania.Services.AI {
  public class AIMoveAnalysis : IComparable<AIMoveAnalysis> {
    public readonly bool isPossible;
    public readonly float value;
    public readonly string action;
    public readonly IUnit unit;
    public readonly IField fieldToChose;

    /// <summary>
    /// Leaves isPossible false, value 0 and fieldToChose null.
    /// </summary>
    public AIMoveAnalysis(IUnit unit, string action) {
      this.unit = unit;
      this.action = action;
    }

    public AIMoveAnalysis(bool isPossible, float value, string action, IUnit unit, IField fieldToChose) {
      this.isPossible = isPossible;
      this.value = value;
      this.action = action;
      this.unit = unit;
      this.fieldToChose = fieldToChose;
    }

    /// <summary>
    /// Reversed so that Sort puts higher values first: values 3 and 7 sort as 7 then 3. On an exact
    /// tie, the unit with the larger Count comes first. A null other sorts ahead.
    /// </summary>
    public int CompareTo(AIMoveAnalysis other) {
      if (other == null) {
        return 1;
      }

      if (other.value == value) {
        return other.unit.Count.CompareTo(unit.Count);
      }

      return other.value.CompareTo(value);
    }

    public override string ToString() {
      return isPossible ? $"{unit} : {action}({value}) : {fieldToChose}" : $"{unit} ! {action}";
    }
  }
}
