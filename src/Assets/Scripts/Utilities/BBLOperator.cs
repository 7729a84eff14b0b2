namespace Rendania {
  // EqualTo and NotEqualTo compare text; the ones after them compare numbers (BBL checks > NotEqualTo).
  public enum BBLOperator {
    EqualTo,
    NotEqualTo,
    GreaterThan,
    LessThan,
    GreaterThanOrEqualTo,
    LessThanOrEqualTo
  }
}
