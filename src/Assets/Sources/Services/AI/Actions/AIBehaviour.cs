using System.Collections.Generic;
using UnityEngine;

namespace Rendania.AI.Actions {
  // What a unit does on the AI's turn: the first of its actions that is possible (AIService.GetMostValuableAction).
  [CreateAssetMenu(menuName = "Hex/AI/AIBehaviour")]
  public class AIBehaviour : ScriptableObject {
    public List<AIAction> Actions = new List<AIAction>();
  }
}
