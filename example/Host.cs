// The engine host's part, which Unity plays on a phone: loads the stored prefs, registers the
// scenes, loads HomeScene and runs the player's typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host {

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "example/playerprefs.txt");
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Command(line);
		}
	}

	public static void Start(string prefsPath) {
		PlayerPrefs.Load(prefsPath);
		Application.hasQuit = false;
		Scenes.Register();
		SceneManager.LoadScene("HomeScene");
		Wait(0.1f);
	}

	public static void Command(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0]) {
			case "wait":
				Wait(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "key":
				if (argument == "escape") {
					Input.PressKey(KeyCode.Escape);
					Wait(0.1f);
				}
				break;
			case "click":
				Click(argument);
				break;
			case "show":
				Show(argument);
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, key escape, click NAME, show [NAME]");
				break;
		}
	}

	public static void Wait(float seconds) {
		for (long frames = (long)Math.Round(seconds / Engine.frameTime); frames > 0 && !Application.hasQuit; frames--) {
			Engine.Frame();
		}
	}

	/// <summary>A tap on the active object NAME runs its Button's onClick while the Button is enabled.</summary>
	public static void Click(string name) {
		GameObject target = GameObject.Find(name);
		Button button = target == null ? null : target.GetComponent<Button>();
		if (button == null || !button.enabled) {
			Console.WriteLine(name + " is not clickable");
			return;
		}
		button.onClick.Invoke();
		Wait(0.1f);
	}

	/// <summary>Prints each active Text as "name: text" and each active Image's sprite as "name: [sprite]",
	/// under NAME or in the whole scene (its root is "Canvas").</summary>
	public static void Show(string name) {
		GameObject scope = GameObject.Find(name ?? "Canvas");
		if (scope == null) {
			Console.WriteLine(name + " is not shown");
			return;
		}
		Print(scope);
	}

	static void Print(GameObject obj) {
		if (!obj.activeSelf) {
			return;
		}
		Text text = obj.GetComponent<Text>();
		if (text != null) {
			Console.WriteLine(obj.name + ": " + text.text);
		}
		Image image = obj.GetComponent<Image>();
		if (image != null && image.sprite != null) {
			Console.WriteLine(obj.name + ": [" + image.sprite.name + "]");
		}
		foreach (Transform child in obj.transform) {
			Print(child.gameObject);
		}
	}
}
