// The views name `using Rendania.Model.State;`; nothing of the game lives in that
// namespace, this marker only lets the using compile.
namespace Rendania.Model.State {
  internal static class ModelStateNamespace {
  }
}
