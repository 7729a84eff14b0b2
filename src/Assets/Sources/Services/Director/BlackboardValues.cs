/*
 * Key names for the director blackboard; each value equals its field name.
 */
namespace Rendania.Services {
  public static class BlackboardValues {
    public static string TurnCount = nameof(TurnCount);
  }
}
