/*
 * Editor asset holding a list of goals, each with an id, stage, icon and translatable text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model {
  [CreateAssetMenu(menuName = "Hex/MapEditor/GoalsList")]
  public class GoalsList : SO {
    public List<GoalModel> list;
  }

  [Serializable]
  public class GoalModel {
    public int goalId;
    public GoalStage stage;
    public Sprite icon;
    [Translatable]
    public string text = "Goals/";

    public GoalModel() {
    }

    /// <summary>
    /// Copies all four fields, so the copy shares the same icon reference.
    /// </summary>
    public GoalModel(GoalModel other) {
      goalId = other.goalId;
      stage = other.stage;
      icon = other.icon;
      text = other.text;
    }
  }
}
