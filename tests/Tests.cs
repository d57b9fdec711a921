using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new game: the engine's objects, the shared statics and PlayerPrefs anew.</summary>
public abstract class GameTest : IDisposable {
	static readonly FieldInfo[] shared = typeof(StaticVariables).GetFields();
	static readonly object[] starting = shared.Select(f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)).ToArray();
	protected readonly Game game;
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		for (int i = 0; i < shared.Length; i++) {
			shared[i].SetValue(null, starting[i] is Array a ? a.Clone() : starting[i]);
		}
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		game = new Game();
	}

	/// <summary>The engine logs an exception in a script and goes on; a test fails on it.</summary>
	public void Dispose() {
		Assert.DoesNotContain("Exception", Output);
	}

	protected string Output { get { return output.ToString(); } }
	protected static eGameState State { get { return StaticVariables.mGameState; } }
	protected static UIHandler Menu { get { return UIHandler.Instance; } }
	protected static InGameUIHandler UI { get { return InGameUIHandler.Instance; } }
	protected RCC_CarControllerV3 Car { get { return game.Vehicle.GetComponent<RCC_CarControllerV3>(); } }
	protected VehicleController Vc { get { return game.Vehicle.GetComponent<VehicleController>(); } }
	protected void Run(params string[] commands) { game.Run(commands); }
	protected int Count(string text) { return Output.Split(text).Length - 1; }

	/// <summary>From the menu through the level page to driving the level.</summary>
	protected void Play(int level = 1) {
		Run("wait 1", "click Play", "wait 1", "swipe " + (level - 1), "wait 0.1", "click Play", "wait 1");
	}
}
