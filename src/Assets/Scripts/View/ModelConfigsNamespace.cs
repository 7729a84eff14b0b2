// The views name `using Rendania.Model.Configs;`; nothing of the game lives in that
// namespace, this marker only lets the using compile.
namespace Rendania.Model.Configs {
  internal static class ModelConfigsNamespace {
  }
}
