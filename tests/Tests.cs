using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new game: the engine's objects, the shared statics and PlayerPrefs anew.</summary>
public abstract class GameTest {
	protected readonly Game game;
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		typeof(StaticVariables).TypeInitializer.Invoke(null, null);
		PlayerPrefs.DeleteAll();
		UIHandler.freemode = false;
		Console.SetOut(output);
		game = new Game();
	}

	protected string Output { get { return output.ToString(); } }
	protected void Run(params string[] commands) { game.Run(commands); }
}

public class MenuTests : GameTest {
	[Fact]
	public void LevelsPlayLoadsTheChosenLevel() {
		Run("wait 1", "click Play", "wait 2", "swipe 0", "click Play", "wait 3");
		Assert.Equal("Levels", EngineLoop.sceneName);
		Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
		Assert.Equal(1, StaticVariables.iCurrentLevel);
	}
}
