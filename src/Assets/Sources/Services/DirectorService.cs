/*
 * Dispatches game events to map triggers. When the map is ready, its triggers are grouped by type,
 * and each event method runs Check on every trigger of its type, but only while the game is on.
 * Turn, power and morale events are subscribed at game start and unsubscribed at game end. Game
 * end also clears the blackboard, releases the turn service and stops every trigger. The
 * blackboard and the units spawner are owned here and reset between games.
 */
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using Rendania.View;
using UnityEngine;

namespace Rendania.Services {
  public class DirectorService : Service, IDirectorService {
    /// <summary>
    /// Triggers grouped by type, with MapTriggerComparer as the key comparer.
    /// </summary>
    private Dictionary<MapTriggerType, List<MapTriggerModel>> triggers = new Dictionary<MapTriggerType, List<MapTriggerModel>>(new MapTriggerComparer());

    public List<int> ExecutedTriggers { get; private set; } = new List<int>();

    public IDirectorBlackboard Blackboard { get; private set; } = new DirectorBlackboard();
    public IDirectorsUnitsSpawner UnitsSpawner { get; private set; } = new DirectorsUnitsSpawner();

    public override void OnMapReady() {
      // Clears before refilling, so triggers from an earlier map never remain.
      triggers.Clear();
      ExecutedTriggers.Clear();
      UnitsSpawner.OnMapReady();
      FillTriggers();
    }

    private void FillTriggers() {
      List<MapTriggerModel> mapTriggers = Services.MapService.GetMapTriggers();

      foreach (MapTriggerModel trigger in mapTriggers) {
        if (!triggers.ContainsKey(trigger.type)) {
          triggers.Add(trigger.type, new List<MapTriggerModel>());
        }

        triggers[trigger.type].Add(trigger);
      }
    }

    public override void OnGameStart() {
      Services.TurnService.OnNextTurn += OnNewTurn;
      Services.RacesService.PowersManager.OnPowerUsed += OnPowerUsed;
      Services.MoraleService.MoraleChanged += MoraleChanged;
      UnitsSpawner.OnGameStart();
    }

    public override void OnGameEnd() {
      Services.TurnService.OnNextTurn -= OnNewTurn;
      Services.RacesService.PowersManager.OnPowerUsed -= OnPowerUsed;
      Services.MoraleService.MoraleChanged -= MoraleChanged;
      Services.TurnService.Release(this);
      Blackboard.Reset();
      UnitsSpawner.OnGameEnd();
      List<MapTriggerModel> mapTriggers = Services.MapService.GetMapTriggers();

      foreach (MapTriggerModel trigger in mapTriggers) {
        trigger.StopExecution();
      }

      // This is an ugly hack protection from HardLockState
      Time.timeScale = 1f;
    }

    public void OnNewTurn() => CheckFor(MapTriggerType.NewTurn);
    public void OnPowerUsed() => CheckFor(MapTriggerType.PowerUsed);
    public void FieldTaken() => CheckFor(MapTriggerType.FieldTaken);

    public void UnitKilled() {
      CheckFor(MapTriggerType.UnitKilled);
      // A kill is checked against three trigger types, in this order.
      CheckFor(MapTriggerType.AllUnitsKilled);
      CheckFor(MapTriggerType.UnitsCountTrigger);
    }

    public void PopupClosed() => CheckFor(MapTriggerType.PopupClosed);
    public void MoraleChanged() => CheckFor(MapTriggerType.UnitsMoraleTrigger);
    public void UnitsCountChanged() => CheckFor(MapTriggerType.UnitsCountTrigger);
    public void UnitMoveStarted() => CheckFor(MapTriggerType.UnitMoved);
    public void UnitReinforced() => CheckFor(MapTriggerType.UnitReinforced);
    public void PowerUpConsumed() => CheckFor(MapTriggerType.PowerUpConsumed);

    public void TriggerExecuted(int id) {
      // Ids of 0 or below are not recorded, but TriggersExecuted triggers are still checked.
      if (id > 0) {
        ExecutedTriggers.Add(id);
      }

      CheckFor(MapTriggerType.TriggersExecuted);
    }

    private void CheckFor(MapTriggerType type) {
      // Events outside a running game are ignored.
      if (!Services.GamePlayService.IsGameOn) {
        return;
      }

      if (triggers.ContainsKey(type)) {
        for (int i = 0; i < triggers[type].Count; i++) {
          triggers[type][i].Check();
        }
      }
    }

    public void Unregister(MapTriggerType type, MapTriggerModel trigger) {
      // Throws KeyNotFoundException if no trigger of this type was registered.
      triggers[type].Remove(trigger);
    }
  }
}
