// Starts the game as the example does, on a data folder of its own, and plays typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using Rendania.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rendania.Tests {
	/// <summary>
	/// Tests share MainController.Instance and Engine state, which is why the assembly runs them
	/// one at a time.
	/// </summary>
	public sealed class GameRun : IDisposable {
		public readonly string Data = Directory.CreateTempSubdirectory("rendania-test").FullName;
		public readonly List<string> Logs = new List<string>();

		/// <summary>A fresh game; files written before the start (saved progress) go into the data folder first.</summary>
		public GameRun(Action<string> before = null) {
			// Set before Engine.Reset and Game.Start, so the game reads and writes only this run's
			// folder.
			Environment.SetEnvironmentVariable("RENDANIA_DATA", Data);
			Engine.Reset();
			// Runs between the reset and the start, so saved files and asset changes are already
			// in place when the game loads.
			before?.Invoke(Data);
			// Keeps every log line from here on, type first, such as "Error: ...".
			Application.logMessageReceived += (message, stack, type) => Logs.Add(type + ": " + message);
			Game.Start();
		}

		/// <summary>Runs the commands as typed into the example; returns what they printed.</summary>
		public string Do(params string[] lines) {
			var output = new StringWriter();
			foreach (var line in lines) Commands.Run(line, output);
			return output.ToString();
		}

		public T Find<T>(string name) where T : Component => Commands.Find(name)?.GetComponent<T>();

		/// <summary>Saved progress of a previous run: the tutorial's maps finished.</summary>
		public static void TutorialFinished(string data) {
			Directory.CreateDirectory(Path.Combine(data, "CognitoSync"));
			File.WriteAllText(Path.Combine(data, "CognitoSync", "PlayerState.json"),
				"{\"finishedMaps\":\"{\\\"list\\\":[\\\"tutorial-1\\\",\\\"tutorial-2\\\"]}\"}");
		}

		public void Dispose() {
			Engine.Reset();
			// The recursive delete also removes any progress the game saved during the run.
			Directory.Delete(Data, true);
		}
	}
}
