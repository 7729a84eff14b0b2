// Stand-in for Unity's Application, Debug, PlayerPrefs, Input and Screen: paths, logs to stdout, prefs in a JSON file, input state the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

		public static bool isPlaying { get; internal set; }
		/// <summary>False: the stand-in plays the part of a built player.</summary>
		public static bool isEditor { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		static string persistent, data;

		public static string persistentDataPath {
			get {
				if (persistent == null) {
					persistent = Environment.GetEnvironmentVariable("RENDANIA_DATA");
					if (string.IsNullOrEmpty(persistent))
						persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Rendania");
					Directory.CreateDirectory(persistent);
				}
				return persistent;
			}
		}

		/// <summary>The game's src/Assets folder, found above the current or the program's folder (RENDANIA_ASSETS overrides).</summary>
		public static string dataPath => data ??= FindDataPath();
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

		static string FindDataPath() {
			var set = Environment.GetEnvironmentVariable("RENDANIA_ASSETS");
			if (!string.IsNullOrEmpty(set)) return Path.GetFullPath(set);
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
					var assets = Path.Combine(dir.FullName, "src", "Assets");
					if (Directory.Exists(Path.Combine(assets, "Resources"))) return assets;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
		}

		internal static void Reset() {
			isPlaying = isEditor = false;
			persistent = null;
			data = null;
			targetFrameRate = -1;
			logMessageReceived = null;
		}
	}

	public static class Debug {
		public static void Log(object message) => Write(message?.ToString(), LogType.Log);
		public static void LogWarning(object message) => Write(message?.ToString(), LogType.Warning);
		public static void LogError(object message) => Write(message?.ToString(), LogType.Error);
		public static void LogException(Exception e) => Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.ToString());

		/// <summary>Prints the message (an exception with its stack) and raises logMessageReceived; errors carry the stack.</summary>
		static void Write(string message, LogType type, string stackTrace = null) {
			Console.WriteLine(type == LogType.Log ? message : $"{type}: {stackTrace ?? message}");
			Application.RaiseLog(message, stackTrace ?? (type == LogType.Error ? Environment.StackTrace : ""), type);
		}
	}

	/// <summary>Preferences kept in prefs.json in Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

		static Dictionary<string, JsonElement> Values {
			get {
				if (values == null)
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}

		static void Set(string key, object value) {
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every change is written to prefs.json at once, unlike Unity's PlayerPrefs, which
			// keeps changes in memory until Save is called or the application quits.
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		internal static void Reset() => values = null;
	}

	public struct Touch {
		/// <summary>
		/// Only position is kept here; Unity's Touch also carries fields such as fingerId, phase
		/// and deltaPosition.
		/// </summary>
		public Vector2 position;
	}

	/// <summary>Input state that the host (example or test) sets.</summary>
	public static class Input {
		public static Vector3 mousePosition { get; set; }
		public static List<Touch> Touches { get; } = new List<Touch>();
		public static int touchCount => Touches.Count;
		public static Touch GetTouch(int index) => Touches[index];
		internal static void Reset() { mousePosition = Vector3.zero; Touches.Clear(); }
	}

	public static class Screen {
		/// <summary>
		/// The size is a fixed value that the host may set, unlike Unity's Screen.width and height,
		/// which are read-only and report the actual window.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}
