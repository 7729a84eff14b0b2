/*
 * Declares turning a list of units into one AIMoveAnalysis.
 */
using System.Collections.Generic;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services.AI {
  public interface IAIMoveAnalyzer {
    AIMoveAnalysis AnalyzeMove(List<IUnit> units);
  }
}
