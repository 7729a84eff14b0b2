/*
 * Holds the list of units that one AI step analyzes.
 */
using System.Collections.Generic;

namespace Rendania.Services.AI {
  public class AIMoveData {
    public readonly List<IUnit> units;

    public AIMoveData(List<IUnit> units) {
      this.units = units;
    }
  }
}
