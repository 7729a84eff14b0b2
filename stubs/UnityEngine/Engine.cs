// Stand-in for Unity's player loop (not a Unity class): the example and tests drive frames, time and messages through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The fixed length of one frame in seconds.</summary>
		public static float Step = 1f / 30;
		/// <summary>Raised every frame in the Update phase.</summary>
		public static event Action Updated;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(Object obj, float time)> timedDestroys = new List<(Object, float)>();
		internal static readonly List<AudioSource> playingSources = new List<AudioSource>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static readonly List<GameObject> toRefresh = new List<GameObject>();

		/// <summary>Every live root object: the scene's and those kept by DontDestroyOnLoad.</summary>
		public static GameObject[] Roots => objects.Where(g => !g.destroyed).ToArray();

		public static void Play() => Application.isPlaying = true;

		public static void Frame() {
			Time.Advance(Step);
			foreach (var op in operations.ToArray()) { operations.Remove(op); op.Run(); }
			foreach (var d in timedDestroys.Where(d => d.time <= Time.time).ToArray()) {
				timedDestroys.Remove(d);
				Object.Destroy(d.obj);
			}
			foreach (var mb in behaviours.ToArray())
				if (!mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled) {
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
				}
			foreach (var mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "Update");
			foreach (var handler in Updated?.GetInvocationList() ?? Array.Empty<Delegate>())
				try { ((Action)handler)(); } catch (Exception e) { Debug.LogException(e); }
			foreach (var inv in invokes.Where(i => i.time <= Time.time).ToArray()) {
				invokes.Remove(inv);
				if (!inv.target.destroyed) Send(inv.target, inv.method);
			}
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.Ready) c.Step();
			foreach (var source in playingSources.ToArray()) source.Advance(Time.unscaledDeltaTime);
			while (destroyQueue.Count > 0) {
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		/// <summary>Runs frames until that much unscaled time has passed.</summary>
		public static void Run(float seconds) {
			double end = Time.unscaledTimeD + seconds - 1e-6;
			while (Time.unscaledTimeD < end) Frame();
		}

		/// <summary>Destroys every live object and forgets scenes, resources, caches, time and prefs: a fresh start.</summary>
		public static void Reset() {
			foreach (var g in objects.ToArray()) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); operations.Clear();
			destroyQueue.Clear(); timedDestroys.Clear(); playingSources.Clear(); toRefresh.Clear();
			building = 0;
			Updated = null;
			SceneManagement.SceneManager.Reset();
			Resources.Reset();
			AssetBundle.UnloadAllAssetBundles(true);
			PlayerPrefs.Reset();
			Input.Reset();
			Analytics.AnalyticsEvent.Sent.Clear();
			Analytics.Analytics.enabled = true;
			Random.Reset();
			Time.Reset();
			Application.Reset();
		}

		internal static int RootIndex(GameObject g) => objects.IndexOf(g);
		internal static void SetRootIndex(GameObject g, int index) {
			if (!objects.Remove(g)) return;
			objects.Insert(Math.Max(0, Math.Min(index, objects.Count)), g);
		}

		/// <summary>Calls the parameterless method of that name (any visibility, inherited too), as Unity sends messages.</summary>
		internal static object Send(Object target, string message) {
			var type = target.GetType();
			if (!messages.TryGetValue((type, message), out var method)) {
				for (var t = type; method == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			if (method == null) return null;
			try {
				return method.Invoke(target, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Defers Awake and OnEnable until the whole build (a scene or a copy) is in place, as Unity does.</summary>
		internal static void Build(Action build) {
			building++;
			try { build(); } finally {
				if (--building == 0) {
					var pending = toRefresh.ToArray();
					toRefresh.Clear();
					foreach (var g in pending) Refresh(g);
				}
			}
		}

		/// <summary>Brings the messages of every behaviour under g in line with its active and enabled state.</summary>
		internal static void Refresh(GameObject g) {
			if (!g.live || g.destroyed) return;
			if (building > 0) { if (!toRefresh.Contains(g)) toRefresh.Add(g); return; }
			foreach (var o in g.Hierarchy().ToArray())
				foreach (var c in o.components.ToArray())
					if (c is MonoBehaviour mb) Reconcile(mb);
		}

		internal static void Reconcile(MonoBehaviour mb) {
			var g = mb.gameObject;
			if (mb.destroyed || g == null || !g.live || g.destroyed) return;
			if (building > 0) { Refresh(g); return; }
			bool active = g.activeInHierarchy;
			if (active && !mb.awoken) {
				mb.awoken = true;
				Send(mb, "Awake");
				if (mb.destroyed) return;
				active = g.activeInHierarchy;
			}
			bool enable = active && mb.enabled && mb.awoken;
			if (enable && !mb.enabledCalled) { mb.enabledCalled = true; Send(mb, "OnEnable"); }
			else if (!enable && mb.enabledCalled) { mb.enabledCalled = false; Send(mb, "OnDisable"); }
			if (!g.activeInHierarchy) mb.StopAllCoroutines();
		}

		internal static void DestroyNow(Object o) {
			if (o is null || o.destroyed) return;
			switch (o) {
				case GameObject g:
					var all = g.Hierarchy().ToArray();
					var scripts = all.SelectMany(x => x.components).OfType<MonoBehaviour>().ToArray();
					foreach (var mb in scripts)
						if (mb.enabledCalled) { mb.enabledCalled = false; Send(mb, "OnDisable"); }
					foreach (var mb in scripts)
						if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
					foreach (var x in all) {
						foreach (var c in x.components) Forget(c);
						x.destroyed = true;
						objects.Remove(x);
					}
					g.transform.parentTransform?.children.Remove(g.transform);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted.");
					break;
				case Component c:
					if (c is MonoBehaviour b) {
						if (b.enabledCalled) { b.enabledCalled = false; Send(b, "OnDisable"); }
						if (b.awoken) Send(b, "OnDestroy");
					}
					Forget(c);
					c.gameObject.components.Remove(c);
					break;
				default:
					Send(o, "OnDisable");
					Send(o, "OnDestroy");
					o.destroyed = true;
					break;
			}
		}

		static void Forget(Component c) {
			c.destroyed = true;
			if (!(c is MonoBehaviour mb)) return;
			mb.StopAllCoroutines();
			mb.CancelInvoke();
			behaviours.Remove(mb);
		}
	}

	public static class Time {
		internal static double timeD, unscaledTimeD;
		public static float time => (float)timeD;
		public static float deltaTime { get; private set; }
		public static float unscaledTime => (float)unscaledTimeD;
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Unity's value follows the real clock; here it is the unscaled frame time, so it only
		/// moves when Frame runs, and then by whole Step lengths.
		/// </summary>
		public static float realtimeSinceStartup => (float)unscaledTimeD;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float step) {
			frameCount++;
			unscaledDeltaTime = step;
			// Unity measures each frame's length and caps it by maximumDeltaTime; here deltaTime
			// is always the fixed Step times timeScale, so at 30 frames a second and a timeScale
			// of 0.5 every frame gives 1/60.
			deltaTime = step * timeScale;
			unscaledTimeD += step;
			timeD += deltaTime;
		}
		internal static void Reset() {
			timeD = unscaledTimeD = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
