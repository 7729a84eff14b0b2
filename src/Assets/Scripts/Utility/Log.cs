using System;
using UnityEngine;

// The game's log: written through Debug as the application settings allow, and kept for EGLogger.
public static class Log {
	public static void Info(object message) {
		EGLogger.Add("INFO", message);
		if (Enabled)
			Debug.Log(message);
	}

	public static void Warning(object message) {
		EGLogger.Add("WARNING", message);
		if (Enabled)
			Debug.LogWarning(message);
	}

	// Errors reach ErrorHandlerService through Debug's log; when that is off they go to EGLogger directly.
	public static void Error(object message) {
		if (Enabled)
			Debug.LogError(message);
		else
			EGLogger.Error(message?.ToString());
	}

	public static void Exception(Exception exception) {
		if (Enabled)
			Debug.LogException(exception);
		else
			EGLogger.Error(exception?.ToString());
	}

	static bool Enabled {
		get {
			var settings = MainController.Instance?.Settings;
			if (settings == null)
				return true;
			return settings.LogEnabled && (!Application.isEditor || settings.EditorLogEnabled);
		}
	}
}
