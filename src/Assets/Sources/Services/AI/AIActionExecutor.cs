/*
 * Carries out an AI decision. A power is used through the powers manager according to the
 * faction's race, and a move is replayed as two clicks: the unit first, to select it, then the
 * destination field. Both paths pass onComplete on, so AIExecutor continues only after the action
 * ends.
 */
using System;
using System.Linq;
using Rendania.AI.Actions;
using UnityEngine;

namespace Rendania.Services.AI {
  public class AIActionExecutor : IAIActionExecutor {
    private readonly IServices services;

    public AIActionExecutor(IServices services) {
      this.services = services;
    }

    public void ExecutePower(Faction faction, AIPowerAnalysis powerAnalysis, Action onComplete) {
      UsePowerFor(services.RacesService.GetRace(faction), onComplete, powerAnalysis.optionalTarget);
    }

    private void UsePowerFor(Race race, Action onComplete, IField optionalTarget = null) {
      switch (race) {
        case Race.Svarog: services.RacesService.PowersManager.UseSvarogPower(onComplete);
          break;
        case Race.Devana: services.RacesService.PowersManager.UseDevanaPower(onComplete);
          break;
        case Race.Nyja: services.RacesService.PowersManager.UseNyjaPower(onComplete, services.UnitsService.GetUnitAt(optionalTarget));
          break;
        case Race.Veles: services.RacesService.PowersManager.UseVelesPower(onComplete, optionalTarget);
          break;
        // Races without a power branch here, such as Neutral, throw.
        default: throw new NotImplementedException("No power usage for: " + race);
      }
    }

    public void ExecuteMove(Faction faction, AIMoveAnalysis moveAnalysis, Action onComplete) {
      // onComplete is attached to the unit's move-complete event before the clicks start the move.
      moveAnalysis.unit.OnMoveComplete += onComplete;
      moveAnalysis.unit.Clickable.Click();
      GetFieldToClick(moveAnalysis).Clickable.Click();
    }

    private IField GetFieldToClick(AIMoveAnalysis moveAnalysis) {
      // The partial path is capped by the unit's Reach, so its last field is as far toward
      // fieldToChose as one move gets. An empty path makes Last throw.
      return services.PathFindingService.PartialPathTo(services.MapService.Map,
        moveAnalysis.unit.Field, moveAnalysis.fieldToChose, moveAnalysis.unit.Reach).Last();
    }
  }
}
