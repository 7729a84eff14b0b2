/*
 * Declares the director service: a blackboard, a units spawner, executed trigger ids, and
 * parameterless notifications for game events such as kills, moves, captures and popups. It also
 * declares trigger execution and unregistration.
 */
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;
using UnityEngine.Events;

namespace Rendania.Services {
  public interface IDirectorService : IService {
    IDirectorBlackboard Blackboard { get; }
    IDirectorsUnitsSpawner UnitsSpawner { get; }

    List<int> ExecutedTriggers { get; }

    void FieldTaken();
    void PopupClosed();
    void UnitKilled();
    void UnitsCountChanged();
    void UnitReinforced();
    void UnitMoveStarted();
    void PowerUpConsumed();

    void TriggerExecuted(int id);

    void Unregister(MapTriggerType type, MapTriggerModel trigger);
  }
}
