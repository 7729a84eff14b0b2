// Stand-in for Unity's UnityEngine.Rendering namespace, which the game names in a using but does not call.
namespace UnityEngine.Rendering {
	internal static class Marker { }
}
