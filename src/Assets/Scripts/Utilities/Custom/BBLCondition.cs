/*
 * Serializable condition for BBL checks. toCheckName is read from the blackboard, and
 * toCheckAgainst is either a literal or, when checkByName is set, another blackboard key. ToString
 * feeds the BBLParserException message.
 */
using System;
using UnityEngine;

namespace Rendania {
  [Serializable]
  public class BBLCondition {
    [Tooltip("Nazwa sprawdzanej wartości z BB")]
    public string toCheckName;

    [Tooltip("Do wartości innych niż numery używaj tylko dwóch pierwszych!")]
    public BBLOperator bblOperator;
    
    [Tooltip("Dosłowna wartość o jaką będziemy sprwdzać, albo nazwa wartości z BB jeśli zaznaczysz toggle niżej")]
    public string toCheckAgainst;

    [Tooltip("Zaznacz jeśli przekazujesz nazwę jakiejś wartości, która ma być znaleziona na BB, a nie dosłowną wartość")]
    public bool checkByName;

    public override string ToString() {
      return $"ToCheckName: {toCheckName} Operator: {bblOperator} ToCheckAgainst: {toCheckAgainst} CheckByName {checkByName}";
    }
  }
}
