/*
 * Drives one AI faction's turn as a chain of asynchronous steps. Each step gathers units, asks for
 * a power and a move analysis, moves the camera to the chosen spot and then runs the action. The
 * action's completion schedules the next step after a delay from settings. The executing flag is
 * shared by every step and callback: it starts false, ReleaseExecution sets it and LockExecution
 * clears it, so a stop takes effect even between the camera move and the action. Steps end
 * silently once it is no longer this faction's turn or no moves remain.
 */
using System;
using Rendania.AI.Actions;
using Rendania.View;
using UnityEngine;

namespace Rendania.Services.AI {
  public class AIExecutor : IAIExecutor {
    private int currentLoops;
    private bool executing;

    private readonly IServices services;
    private readonly IAIDataColector dataColector;
    private readonly IAIPowerAnalyzer powerAnalyzer;
    private readonly IAIMoveAnalyzer moveAnalyzer;
    private readonly IAIActionExecutor actionExecutor;

    /// <summary>
    /// Cap on continued steps per turn, counted from ExecuteTurn: 20 continuations run and the 21st
    /// throws.
    /// </summary>
    private int maxLoops = 20;

    public AIExecutor(IServices services,
                      IAIDataColector dataColector,
                      IAIPowerAnalyzer powerAnalyzer,
                      IAIMoveAnalyzer moveAnalyzer,
                      IAIActionExecutor actionExecutor) {
      this.services = services;
      this.dataColector = dataColector;
      this.powerAnalyzer = powerAnalyzer;
      this.moveAnalyzer = moveAnalyzer;
      this.actionExecutor = actionExecutor;
    }

    public void LockExecution() => executing = false;
    public void ReleaseExecution() => executing = true;

    public void ExecuteTurn(Faction faction) {
      currentLoops = 0;
      ExecuteMoves(faction);
    }

    private void ExecuteMoves(Faction faction) {
      if (!executing || !services.TurnService.IsMyTurn(faction) || services.TurnService.MovesLeft() <= 0) {
        return;
      }

      MakeMove(faction);
    }

    private void MakeMove(Faction faction) {
      AIMoveData moveData = dataColector.CollectData(faction);

      AIPowerAnalysis powerAnalysis = powerAnalyzer.GetPowerAnalysis(faction);
      AIMoveAnalysis moveAnalysis = moveAnalyzer.AnalyzeMove(moveData.units);

      if (powerAnalysis == null && moveAnalysis == null) {
        Log.Warning("AI is stuck! Waiting for next turn " + services.TurnService.Current);
        // With nothing possible, the AI ends its turn rather than waiting.
        services.TurnService.FinishTurn();
        return;
      }

      // A power wins only with a strictly higher value; on a tie, for example both 5, the move
      // runs.
      if ((powerAnalysis != null) && (moveAnalysis == null || powerAnalysis.value > moveAnalysis.value)) {
        services.GamePlayService.MoveCameraToPlaneVector(powerAnalysis.placeToShow,
          ExecutePower(faction, powerAnalysis));
      } else {
        services.GamePlayService.MoveCameraToPlaneVector(moveAnalysis.unit.Field.Postion,
          ExecuteMove(faction, moveAnalysis));
      }
    }

    private Action ExecuteMove(Faction faction, AIMoveAnalysis move) {
      return () => {
        if (!executing) {
          return;
        }

        actionExecutor.ExecuteMove(faction, move, Continue(faction));
      };
    }

    private Action ExecutePower(Faction faction, AIPowerAnalysis power) {
      return () => {
        if (!executing) {
          return;
        }

        actionExecutor.ExecutePower(faction, power, Continue(faction));
      };
    }

    private Action Continue(Faction faction) {
      return () => {
        services.AsynchService.ExecuteAfter(() => {
          if (currentLoops < maxLoops) {
            currentLoops += 1;
            ExecuteMoves(faction);
          } else {
            throw new StackOverflowException(faction + " got recursive stuck in execution!");
          }
        }, services.Controller.Settings.BetweenAIMovesDelay);
      };
    }
  }
}
