/*
 * Lists the kinds of map events a trigger can name, from a new turn to executed triggers.
 */
namespace Rendania.Model.Direction {
  public enum MapTriggerType {
    NewTurn,
    PowerUsed,
    FieldTaken,
    UnitKilled,
    AllUnitsKilled,
    UnitsCountTrigger,
    PopupClosed,
    UnitsMoraleTrigger,
    UnitMoved,
    UnitReinforced,
    PowerUpConsumed,
    TriggersExecuted
  }
}
