/*
 * String key-value store read by trigger and spawner conditions. Missing keys read as an empty
 * string, which numeric BBL checks treat as 0.
 */
using System.Collections.Generic;

namespace Rendania.Services {
  public class DirectorBlackboard : IDirectorBlackboard {
    private Dictionary<string, string> board = new Dictionary<string, string>();

    public void Reset() => board.Clear();

    public bool IsValid(BBLCondition condition) {
      string currentValue = GetFromBoard(condition.toCheckName);
      // With checkByName, the right side is another key's value instead of the literal.
      string valueToCheckAgainst = condition.checkByName ? GetFromBoard(condition.toCheckAgainst) : condition.toCheckAgainst;

      return global::Rendania.BBL.IsValid(condition, currentValue, valueToCheckAgainst);
    }

    private string GetFromBoard(string name) => board.ContainsKey(name) ? board[name] : string.Empty;

    public void SetValue(string name, string value) {
      Log.Info($"BB Set Value: {name} : {value}");
      board[name] = value;
    }

    public void ChangeNumberValue(string name, string change) {
      Log.Info($"BB Set Value: {name} : {change}");
      // An absent key takes the change as its value; otherwise the change is added, so "3" and "1"
      // give "4". A failed parse keeps the old value.
      if (!board.ContainsKey(name)) {
        board[name] = change;
        return;
      }
      
      board[name] = global::Rendania.BBL.ChangeNumberValue(board[name], change);
    }
  }
}
