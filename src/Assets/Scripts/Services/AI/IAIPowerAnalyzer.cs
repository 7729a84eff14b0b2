/*
 * Declares producing an AIPowerAnalysis for one faction.
 */
using Rendania;
using Rendania.AI.Actions;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services.AI {
  public interface IAIPowerAnalyzer {

    AIPowerAnalysis GetPowerAnalysis(Faction faction);
  }
}
