using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in's state is static: each test starts with no scene, no prefs, an empty log
/// and normal time, and drives the example's scenes with its typed commands.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() {
		Engine.Clear();
		PlayerPrefs.values.Clear();
		Debug.lines.Clear();
		Time.timeScale = 1f;
		Application.levelToLoad = null;
	}

	protected static void run(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	protected static GameObject named(string name) {
		return Program.Named(name);
	}

	protected static string sprite(string name) {
		return named(name).GetComponent<SpriteRenderer>().sprite.name;
	}
}
