using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the splash screen, then reads one command a line until input ends or
/// the game quits. The first argument names the PlayerPrefs file, read now and saved at the end.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		bool quit = false;
		Application.quitting += () => quit = true;
		if (args.Length > 0)
			PlayerPrefs.Load(args[0]);
		Scenes.Register();
		SceneManager.LoadSceneAsync("splashScreen");
		Engine.Step();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			run(line);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Runs one typed command; tests play through it as a player would.
	/// </summary>
	public static void run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "frames") {
			Engine.Step(int.Parse(words[1]));
			return;
		}
		if (words[0] == "show") {
			foreach (GameObject o in Engine.objects.Where(o => o.GetComponent<Text>() != null))
				Console.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
			foreach (Animator anim in Engine.objects.Select(o => o.GetComponent<Animator>()).Where(a => a != null && (a.triggers.Any() || a.bools.ContainsValue(true))))
				Console.WriteLine(anim.name + ": " + string.Join(" ", anim.bools.Where(b => b.Value).Select(b => b.Key).Concat(anim.triggers)));
			return;
		}
		if (words[0] == "hold")
			Input.axes[words[1]] = float.Parse(words[2]);
		else if (words[0] == "press")
			Input.Press(words[1]);
		else if (words[0] == "slide")
			Engine.objects.First(o => o.name == words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
		else {
			MonoBehaviour script = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => method(s, words[0]) != null);
			if (script == null) {
				Console.WriteLine("No script in this scene has " + words[0] + ".");
				return;
			}
			method(script, words[0]).Invoke(script, null);
		}
		Engine.Step();
	}

	static MethodInfo method(MonoBehaviour script, string name) {
		return script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
	}
}
