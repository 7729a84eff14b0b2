// The scripts of the map name `using Controller;`; nothing else of the game lives in that
// namespace, this marker only lets the using compile.
namespace Controller {
	internal static class ControllerNamespace {
	}
}
