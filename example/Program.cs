using System;

// The start: plays the engine's part for the game's scripts, reading one command a line until the input ends.
public static class Program {
	public static void Main() {
		Game game = new Game();
		// A player's first tap comes once the menu has opened and, a second later, the daily bonus offer.
		game.Wait(1.5f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				game.Do(line);
			}
			catch (Exception e) {
				Console.WriteLine("Cannot do \"" + line + "\" here: " + e.Message);
			}
		}
	}
}
