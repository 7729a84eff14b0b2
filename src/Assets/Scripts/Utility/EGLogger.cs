/*
 * Add stamps each line with UTC time and level into a capped queue, and Error also raises OnError
 * for its listeners. Send joins the queue into one text and posts it through the storage service.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rendania.Services;

// Keeps the latest log lines and sends them once to the logs storage after an error,
// when the application settings enable external logs.
public static class EGLogger {
	const int MaxLines = 500;

	static readonly Queue<string> lines = new Queue<string>();
	static bool sent;

	public static event Action OnError;

	public static void Add(string level, object message) {
		lock (lines) {
			lines.Enqueue($"{DateTime.UtcNow:HH:mm:ss.fff} [{level}] {message}");
			// The oldest lines go first: a 501st line drops one, keeping the latest 500.
			while (lines.Count > MaxLines)
				lines.Dequeue();
		}
	}

	public static void Error(string message) {
		Add("ERROR", message);
		OnError?.Invoke();
	}

	public static void Send() {
		var controller = MainController.Instance;
		var settings = controller?.Settings;
		var storage = controller?.Services?.StorageService;
		// Before the controller, settings and storage exist nothing is sent and sent stays false,
		// so a later call can still send.
		if (sent || settings == null || storage == null || !settings.ExternalLogEnabled || string.IsNullOrEmpty(settings.LogsStorage))
			return;

		sent = true;
		string content = Collect();
		string fileName = $"{DateTime.UtcNow:yyyy-MM-dd_HH-mm-ss}_{Guid.NewGuid():N}.log";
		// content is collected now, so lines added before the callback runs are not in the file.
		storage.AddInitCallback(() => storage.PostObject(content, fileName, settings.LogsStorage));
	}

	static string Collect() {
		var text = new StringBuilder();
		lock (lines) {
			foreach (var line in lines)
				text.AppendLine(line);
		}
		return text.ToString();
	}
}
