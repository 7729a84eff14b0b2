using System.Collections.Generic;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions {
  // One thing a unit can do on the AI's turn. A target further away is worth less:
  // the analysis is worth value + the target's bonus - its distance.
  public abstract class AIAction : ScriptableObject {
    public float value = 100;
    public int range = 10;

    public abstract AIMoveAnalysis IsPossible(IUnit unit, IServices services);

    protected string ActionName => GetType().Name;

    protected AIMoveAnalysis NotPossible(IUnit unit) {
      return new AIMoveAnalysis(unit, ActionName);
    }

    // The most valuable of the targets within range that the unit has a way to.
    protected AIMoveAnalysis ChooseTarget(IUnit unit, IServices services, IEnumerable<IField> targets, System.Func<IField, float> bonus) {
      List<KeyValuePair<IField, float>> scored = new List<KeyValuePair<IField, float>>();

      foreach (IField target in targets) {
        int distance = services.PathFindingService.Distance(unit.Field, target);
        if (distance > range) {
          continue;
        }

        scored.Add(new KeyValuePair<IField, float>(target, value + bonus(target) - distance));
      }

      scored.Sort((a, b) => b.Value.CompareTo(a.Value));

      foreach (KeyValuePair<IField, float> choice in scored) {
        if (CanHeadFor(unit, services, choice.Key)) {
          return new AIMoveAnalysis(true, choice.Value, ActionName, unit, choice.Key);
        }
      }

      return NotPossible(unit);
    }

    // There is a way, and this turn's move along it ends on the target or on a free field (not on someone else's unit).
    private static bool CanHeadFor(IUnit unit, IServices services, IField target) {
      List<IField> path = services.PathFindingService.PartialPathTo(services.MapService.Map, unit.Field, target, unit.Reach);
      if (path == null) {
        return false;
      }

      IField stop = path[path.Count - 1];
      return stop == target || services.UnitsService.FieldIsEmpty(stop);
    }

    protected static Faction FactionOf(IUnit unit) => unit.FactionMember.Faction;
  }
}
