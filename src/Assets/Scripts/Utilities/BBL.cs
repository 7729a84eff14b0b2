/*
 * Evaluates blackboard conditions by comparing two string values, and adds numeric deltas to
 * stored strings. Every parse or operator failure ends as a logged false or an unchanged value.
 * IsValid picks either a string or a float comparison from the operator, and both paths report
 * problems as BBLParserException, which IsValid catches. Numbers are always read and written with
 * the invariant culture, so "1.5" parses the same on every machine.
 */
using System;
using System.Globalization;

namespace Rendania {
  public static class BBL {
    public static bool IsValid(BBLCondition condition, string checkingValue, string toCheckAgainst) {
      try {
        // Operators placed after NotEqualTo in the enum's order are compared as floats. The rest
        // go to the plain string comparison, where "1.0" and "1" are unequal.
        return condition.bblOperator > BBLOperator.NotEqualTo
          ? CheckAsNumber(condition, checkingValue, toCheckAgainst)
          : Check(condition, checkingValue, toCheckAgainst);
      } catch (Exception e) {
        // Any failure, including a BBLParserException from either path, makes the condition false
        // instead of propagating.
        Log.Exception(e);
        return false;
      }
    }

    private static bool CheckAsNumber(BBLCondition condition, string checkingValue, string toCheckAgainst) {
      float current = TryParseToFloat(condition, checkingValue);
      float check = TryParseToFloat(condition, toCheckAgainst);

      switch (condition.bblOperator) {
        case BBLOperator.EqualTo: return UnityEngine.Mathf.Approximately(current, check);
        case BBLOperator.NotEqualTo: return !UnityEngine.Mathf.Approximately(current, check);
        case BBLOperator.GreaterThan: return current > check;
        case BBLOperator.LessThan: return current < check;
        case BBLOperator.GreaterThanOrEqualTo: return current >= check;
        case BBLOperator.LessThanOrEqualTo: return current <= check;
        default: throw new BBLParserException(condition,$"Oppertator {condition.bblOperator} is not possible to use!");
      }
    }

    private static float TryParseToFloat(BBLCondition condition, string value) {
      try {
        // Null or empty reads as 0, so a missing blackboard entry is not GreaterThan "0" but is
        // LessThan "1".
        return string.IsNullOrEmpty(value) ? 0 : float.Parse(value, CultureInfo.InvariantCulture);
      } catch {
        // Wraps the parse failure so that the message names the condition.
        throw new BBLParserException(condition, $"Can't parse value: {value} to float");
      }
    }

    private static bool Check(BBLCondition condition, string checkingValue, string toCheckAgainst) {
      switch (condition.bblOperator) {
        case BBLOperator.EqualTo: return checkingValue == toCheckAgainst;
        case BBLOperator.NotEqualTo: return checkingValue != toCheckAgainst;
        default: throw new BBLParserException(condition,$"Oppertator {condition.bblOperator} is not possible to use!");
      }
    }

    public static string ChangeNumberValue(string current, string change) {
      try {
        return TryToChangeNumberValue(current, change);
      } catch (Exception e) {
        Log.Exception(e);
        // On failure the stored value is returned unchanged.
        return current;
      }
    }

    public static string TryToChangeNumberValue(string current, string change) {
      // Throws on null or non-numeric input; ChangeNumberValue is the wrapper that catches it.
      // Example: current "2" and change "-0.5" give "1.5".
      float currentValue = float.Parse(current, CultureInfo.InvariantCulture);
      float changeValue = float.Parse(change, CultureInfo.InvariantCulture);
      return (currentValue + changeValue).ToString(CultureInfo.InvariantCulture);
    }
  }
  
  public class BBLParserException : Exception {
    public BBLParserException(BBLCondition condition, string msg) : base($"Failed to parse BBL Condition {condition}. Reason: {msg}") {}
  }  
}
