// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders the host registers by build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

		/// <summary>Stand-in only: the builder that creates scene buildIndex's objects.</summary>
		public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

		/// <summary>Next frame: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation().Queue(() => Load(sceneBuildIndex));

		static void Load(int index) {
			if (!builders.TryGetValue(index, out var build)) {
				Debug.LogError($"Scene with build index {index} couldn't be loaded because it has not been registered");
				return;
			}
			foreach (var root in Engine.objects.Where(g => !g.keepOnLoad).ToArray()) Engine.DestroyNow(root);
			Engine.Build(build);
		}

		internal static void Reset() => builders.Clear();
	}
}
