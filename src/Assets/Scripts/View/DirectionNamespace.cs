// The arrows name `using Rendania.Direction;`; the direction model lives in
// Rendania.Model.Direction, this marker only lets the using compile.
namespace Rendania.Direction {
  internal static class DirectionNamespace {
  }
}
