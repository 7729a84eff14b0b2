/*
 * Chooses which unit action the AI performs this step. Each unit contributes its first possible
 * action from AIService. Usually the list is sorted best first, but at the difficulty's mistake
 * chance it is shuffled with the map's random source instead. Either way, the first choice whose
 * target has a path is returned, and null means no unit can act.
 */
using System;
using System.Collections.Generic;
using Rendania.AI.Actions;
using Random = UnityEngine.Random;

namespace Rendania.Services.AI {
  public class AIMoveAnalyzer : IAIMoveAnalyzer {
    private readonly IServices services;

    public AIMoveAnalyzer(IServices services) {
      this.services = services;
    }

    private ISettings Settings => MainController.Instance.Settings;

    public AIMoveAnalysis AnalyzeMove(List<IUnit> units) {
      List<AIMoveAnalysis> possible = new List<AIMoveAnalysis>(units.Count);

      for (int i = 0; i < units.Count; i++) {
        AIMoveAnalysis analysis = GetAnalysisFor(units[i]);

        if (analysis == null) {
          continue;
        }

        possible.Add(analysis);
      }

      if (possible.Count == 0) {
        return null;
      }

      AIMoveAnalysis choice = PickChoice(possible);
      Log.Info(choice);
      return choice;
    }

    private AIMoveAnalysis PickChoice(List<AIMoveAnalysis> choices) {
      float mistakeChance = GetChanceForMistake();
      // With a chance of 0.2, roughly one roll in five is a mistake; a chance of 0 never errs.
      bool mistake = Random.Range(0f, 1f) < mistakeChance;

      // A single choice is never shuffled, so the mistake log appears only when there is a real
      // alternative.
      if (!mistake || choices.Count == 1) {
        choices.Sort();

        return PickFirstPossibe(choices);
      }

      Log.Info("AI made difficulty-driven mistake.");
      ListShuffler.Shuffle(choices, services.MapService.MapRandom);
      return PickFirstPossibe(choices);
    }

    private AIMoveAnalysis PickFirstPossibe(List<AIMoveAnalysis> choices) {
      for (int i = 0; i < choices.Count; i++) {
        // Choices without a path are skipped, so a lower-ranked move can win; if none has a path,
        // the result is null.
        if (PathExistForMove(choices[i])) {
          return choices[i];
        }
      }

      return null;
    }

    private bool PathExistForMove(AIMoveAnalysis moveAnalysis) {
      return services.PathFindingService.PathTo(services.MapService.Map, moveAnalysis.unit.Field, moveAnalysis.fieldToChose) != null;
    }

    private float GetChanceForMistake() {
      switch (services.GamePlaySettingsService.Difficulty) {
        case Difficulty.Easy: return services.MapModelService.AIMistakeChanceEasy;
        case Difficulty.Medium: return services.MapModelService.AIMistakeChanceMedium;
        case Difficulty.Hard: return services.MapModelService.AIMistakeChanceHard;
        default: throw new NotImplementedException();
      }
    }

    private AIMoveAnalysis GetAnalysisFor(IUnit unit) {
      return services.AIService.GetMostValuableAction(unit);
    }
  }
}
