/*
 * Keeps spawn commands created by triggers and, on each new turn, runs those that are due. A
 * command spawns only on its faction's turn and when its first BBL condition holds. Enough turns
 * must also have passed: initialTurnsDelay from creation for the first spawn, then turnsInterval
 * since the last one. Commands are cleared when the map is ready, and the turn subscription lasts
 * from game start to game end.
 */
using System;
using System.Collections.Generic;
using Rendania.Model.Direction;
using Rendania.View;

namespace Rendania.Services {
  public class DirectorsUnitsSpawner : Serviceable, IDirectorsUnitsSpawner {
    private readonly List<UnitsSpawnerCommand> spawners = new List<UnitsSpawnerCommand>();

    public void CreateSpawner(UnitsSpawnerModel spawnerModel, Action spawnMethod) {
      spawners.Add(new UnitsSpawnerCommand(spawnerModel, spawnMethod, TurnService.TurnCount));
    }

    public void OnMapReady() => spawners.Clear();

    public void OnGameStart() => TurnService.OnNextTurn += OnNewTurn;

    public void OnGameEnd() => TurnService.OnNextTurn -= OnNewTurn;

    private void OnNewTurn() {
      foreach (UnitsSpawnerCommand command in spawners) {
        CheckSpawn(command);
      }
    }

    private void CheckSpawn(UnitsSpawnerCommand command) {
      if (!ShouldSpawn(command)) {
        return;
      }

      Spawn(command);
    }

    private void Spawn(UnitsSpawnerCommand command) {
      command.lastSpawn = TurnService.TurnCount;
      command.spawnMethod();
    }

    private bool ShouldSpawn(UnitsSpawnerCommand command) {
      if (TurnService.Current != command.model.factionsTurn) {
        return false;
      }

      if (!BBLValid(command.model.BBLConditions)) {
        return false;
      }
      
      if (command.lastSpawn < 0) {
        // A command created on turn 4 with a delay of 2 first spawns on turn 6 or later; with an
        // interval of 3, the next spawn is on turn 9 or later.
        return TurnService.TurnCount >= command.creationTurn + command.model.initialTurnsDelay;
      }

      return TurnService.TurnCount >= command.lastSpawn + command.model.turnsInterval;
    }

    private bool BBLValid(BBLCondition[] BBLConditions) {
      // Only the first condition is evaluated; an empty array passes.
      return BBLConditions.Length == 0 || DirectorService.Blackboard.IsValid(BBLConditions[0]);
    }

    public class UnitsSpawnerCommand {
      public readonly UnitsSpawnerModel model;
      public readonly Action spawnMethod;
      public readonly int creationTurn;
      /// <summary>
      /// -1 marks a command that has not spawned yet.
      /// </summary>
      public int lastSpawn = -1;

      public UnitsSpawnerCommand(UnitsSpawnerModel model, Action spawnMethod, int creationTurn) {
        this.model = model;
        this.spawnMethod = spawnMethod;
        this.creationTurn = creationTurn;
      }
    }
  }
}
