// Stand-in for Unity Analytics: each event is printed ("[Analytics]") and kept in AnalyticsEvent.Sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

	public static class Analytics {
		public static bool enabled { get; set; } = true;
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null) =>
			AnalyticsEvent.Send(customEventName, eventData);
	}

	public static class AnalyticsEvent {
		/// <summary>Stand-in only: every event sent, with a copy of its parameters.</summary>
		public static List<(string name, Dictionary<string, object> data)> Sent { get; } = new List<(string, Dictionary<string, object>)>();

		/// <summary>
		/// Nothing goes to a service: each call is printed and kept in Sent, and Ok comes back
		/// whenever enabled is true, so this stub never returns NotInitialized the way Unity
		/// Analytics can.
		/// </summary>
		internal static AnalyticsResult Send(string name, IDictionary<string, object> data) {
			if (!Analytics.enabled) return AnalyticsResult.AnalyticsDisabled;
			var copy = data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
			Sent.Add((name, copy));
			System.Console.WriteLine($"[Analytics] {name} {string.Join(", ", copy.Select(p => p.Key + "=" + p.Value))}");
			return AnalyticsResult.Ok;
		}

		static Dictionary<string, object> With(IDictionary<string, object> data, string key, object value) =>
			new Dictionary<string, object>(data ?? new Dictionary<string, object>()) { [key] = value };

		public static AnalyticsResult TutorialStart(string tutorialId = null, IDictionary<string, object> eventData = null) =>
			Send("tutorial_start", With(eventData, "tutorial_id", tutorialId));
		public static AnalyticsResult TutorialStep(int stepIndex, string tutorialId = null, IDictionary<string, object> eventData = null) =>
			Send("tutorial_step", With(With(eventData, "tutorial_id", tutorialId), "step_index", stepIndex));
		public static AnalyticsResult TutorialComplete(string tutorialId = null, IDictionary<string, object> eventData = null) =>
			Send("tutorial_complete", With(eventData, "tutorial_id", tutorialId));
		public static AnalyticsResult LevelStart(int levelIndex, IDictionary<string, object> eventData = null) =>
			Send("level_start", With(eventData, "level_index", levelIndex));
		public static AnalyticsResult LevelComplete(int levelIndex, IDictionary<string, object> eventData = null) =>
			Send("level_complete", With(eventData, "level_index", levelIndex));
	}
}
