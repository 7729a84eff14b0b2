// The scripts of the map name `using Services;`; nothing else of the game lives in that
// namespace, this marker only lets the using compile.
namespace Services {
	internal static class ServicesNamespace {
	}
}
