/*
 * Decides whether the AI may use its race power. If so, it fetches the analysis from settings and
 * sets where the camera shows it. No analysis is made for Neutral, when powers are disabled on the
 * map, or with fewer than one charge.
 */
using Rendania.AI.Actions;
using UnityEngine;

namespace Rendania.Services.AI {
  public class AIPowerAnalyzer : IAIPowerAnalyzer {
    private IServices services;

    public AIPowerAnalyzer(IServices services) {
      this.services = services;
    }

    public AIPowerAnalysis GetPowerAnalysis(Faction faction) {
      Race race = services.RacesService.GetRace(faction);

      if (race == Race.Neutral || !services.MapModelService.PowersEnabled || services.RacesService.GetPowerCharges(faction) < 1) {
        return null;
      }

      return MakePowerAnalysis(faction, race);
    }

    private AIPowerAnalysis MakePowerAnalysis(Faction faction, Race race) {
      AIPowerAnalysis powerAnalysis = MainController.Instance.Settings.GetAIPlayerPowerAnalysis(services, faction);

      if (powerAnalysis != null) {
        powerAnalysis.placeToShow = GetPositionToShowFor(powerAnalysis, faction, race);
      }

      return powerAnalysis;
    }

    private Vector3 GetPositionToShowFor(AIPowerAnalysis powerAnalysis, Faction faction, Race race) {
      switch (race) {
        case Race.Nyja:
        // Targeted powers show their target field and need optionalTarget set; other races show
        // the faction's origin.
        case Race.Veles: return powerAnalysis.optionalTarget.Postion;
        default: return services.FactionService.GetOriginFor(faction).Postion;
      }
    }
  }
}
