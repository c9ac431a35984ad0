using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the example starts (no saved settings, the Main Menu loaded) and runs the
/// example's commands, returning what they print.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() {
		PlayerPrefs.DeleteAll();
		AudioListener.volume = Time.timeScale = 1;
		Gamemanager._nextLevel = false;
		Program.Start();
	}

	protected static string Run(params string[] commands) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string command in commands) Program.Execute(command);
		return output.ToString();
	}

	// Loads Gameplay on that saved level and runs its first frame, then the commands.
	protected static string Gameplay(int level, params string[] commands) {
		PlayerPrefs.SetInt("Level", level);
		return Run(new[] { "load Gameplay", "step" }.Concat(commands).ToArray());
	}

	// A call of a Gamemanager method, as a button of the Gameplay scene makes it.
	protected static string Manager(string methodAndArgs) => "call GameManager Gamemanager " + methodAndArgs;
	protected static readonly string ObjectiveOk = Manager("OnObjectiveOK");
	// A change of the player's state, as the input makes it.
	protected static string State(string fieldAndValue) => "set Player StateManager " + fieldAndValue;

	protected static bool On(string name) => Find(name).activeSelf;
	protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
}
