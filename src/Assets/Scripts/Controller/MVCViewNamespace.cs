// MainController names `using Rendania.MVC.View;`; nothing of the game lives in that
// namespace, this marker only lets the using compile.
namespace Rendania.MVC.View {
  internal static class MVCViewNamespace {
  }
}
