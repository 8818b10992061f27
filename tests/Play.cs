/*
 * Test helpers that start the host with a fresh prefs file and then run host commands as a player
 * would. Each helper returns everything written to the console while it ran, so tests can assert
 * on printed text, toasts and sounds.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would and captures what the game prints.</summary>
static class Play {

	/// <summary>
	/// The prefs file gives player id 7, which the server tests read back as the key of the saved
	/// coin. A null roomFeed clears APPWARP_MESSAGES, so a stale room file from an earlier test is
	/// not picked up.
	/// </summary>
	public static string Start(string fbImage = "", string roomFeed = null) {
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "id=7\nname=Ravi Kumar\nmobile=9876543210\nfb_image=" + fbImage + "\n");
		Environment.SetEnvironmentVariable("APPWARP_MESSAGES", roomFeed == null ? null : Path.Combine(AppContext.BaseDirectory, roomFeed));
		// GameController's counters are static and outlive a test, so they are zeroed before each
		// start.
		GameController.totalCoinLost = GameController.totalCoinWon = GameController.Coin = 0;
		GameController.isSoundOn = true;
		return Capture(() => Host.Start(prefs));
	}

	public static string Run(params string[] commands) {
		return Capture(() => Array.ForEach(commands, Host.Command));
	}

	/// <summary>
	/// The finally block puts the real console back even when a command throws, so later tests
	/// still print normally.
	/// </summary>
	static string Capture(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Text and Card search only active objects, so a hidden or missing name throws a
	/// NullReferenceException instead of returning null.
	/// </summary>
	public static string Text(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static CardScript Card(string name) {
		return GameObject.Find(name).GetComponent<CardScript>();
	}
}
