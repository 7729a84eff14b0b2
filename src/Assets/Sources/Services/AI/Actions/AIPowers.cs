/*
 * Picks the AIPower asset that serves a faction's race and asks it what using that power is worth
 * now. GetPowerAnalysisFor hands the analysis on only when it reaches its minimum value, so
 * callers get null both when there is no opportunity and when it is too weak.
 */
using System;
using Rendania.Services;
using UnityEngine;

namespace Rendania.AI.Actions {
  // The AIPower of each race (Settings.AIPowers).
  [CreateAssetMenu(menuName = "Hex/AI/AIPowers")]
  public class AIPowers : ScriptableObject {
    public AIPower Svarog;
    public AIPower Devana;
    public AIPower Nyja;
    public AIPower Veles;
    public AIPower Neutral;

    // The power's analysis when it is worth its minimum value, else null.
    public AIPowerAnalysis GetPowerAnalysisFor(IServices services, Faction faction) {
      AIPowerAnalysis analysis = GetPowerFor(services.RacesService.GetRace(faction)).GetPowerOpportunity(services, faction);

      if (analysis == null || !analysis.WorthUsing) {
        return null;
      }

      return analysis;
    }

    private AIPower GetPowerFor(Race race) {
      switch (race) {
        case Race.Svarog: return Svarog;
        case Race.Devana: return Devana;
        case Race.Nyja: return Nyja;
        case Race.Veles: return Veles;
        case Race.Neutral: return Neutral;
        // Race.None, or any value without a case, throws here.
        default: throw new NotImplementedException("No AI power for: " + race);
      }
    }
  }
}
