// The game's start: what Unity does when the built game is opened, then the player's commands from standard input.
using System;

namespace Rendania.Example {
	public static class Program {
		public static int Main() {
			Game.Start();
			string line;
			while ((line = Console.ReadLine()) != null) {
				try {
					Commands.Run(line, Console.Out);
				} catch (Exception e) {
					Console.WriteLine($"{line}: {e.GetType().Name}: {e.Message}");
				}
			}
			return 0;
		}
	}
}
