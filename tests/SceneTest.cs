using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and plays through the example's commands, on the
/// scenes as the example builds them.
/// </summary>
public abstract class SceneTest {

	protected SceneTest() {
		PlayerPrefs.DeleteAll();
		Input.axes.Clear();
		Time.timeScale = 1;
		playerMovement.speedLimit = 0;
		Scenes.Register();
	}

	protected static void load(string scene) {
		SceneManager.LoadSceneAsync(scene);
		Engine.Step();
	}

	protected static void play(params string[] lines) {
		foreach (string line in lines)
			Program.run(line);
	}

	protected static GameObject find(string name) {
		return Engine.objects.First(o => o.name == name);
	}

	protected static T find<T>(string name) {
		return find(name).GetComponent<T>();
	}

	protected static string text(string name) {
		return find<Text>(name).text;
	}
}
