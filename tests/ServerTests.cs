/*
 * Plays the private and public tables against a real GameServer. Each test serves the server on a
 * background thread at a free loopback port and points GameController.server_url at it before
 * driving the host through Play. The tests check dealt cards, the saved coin, failed requests and
 * the history screen.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests {

	/// <summary>
	/// Binding port 0 lets the system choose a free port, which is released at once for the server
	/// to bind.
	/// </summary>
	static int FreePort() {
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}

	static GameServer StartServer() {
		int port = FreePort();
		var server = new GameServer(System.IO.Path.Combine(AppContext.BaseDirectory, "history.json"), port);
		new Thread(server.Serve) { IsBackground = true }.Start();
		GameController.server_url = "http://localhost:" + port + "/";
		return server;
	}

	[Fact]
	public void PrivateTableFollowsTheRoomAndSavesTheCoinOnClose() {
		GameServer server = StartServer();
		Play.Start("", "room.txt");
		// room.txt, found through APPWARP_MESSAGES, feeds the private table the room's messages.
		Assert.Contains("Please wait new game initialize?", Play.Run("click privateTable", "show newGameMsg"));
		string shown = Play.Run("wait 6", "show BottomPanel", "show andarCardCounter", "show baharCardCounter");
		// The five cards dealt from the feed show in order, and a card that is not dealt, 30, must
		// not appear.
		Assert.Contains("cardPack(Clone): [12]\ncardPack(Clone): [40]\ncardPack(Clone): [7]\ncardPack(Clone): [33]\ncardPack(Clone): [21]\n", shown);
		Assert.DoesNotContain("[30]", shown);
		Assert.Contains("andarCardCounter: 4", shown);
		Assert.Contains("baharCardCounter: 5", shown);
		// After one 50-coin bet on card19 and 6.5 seconds, the round timer reads 9:00 and other
		// cards no longer take bets.
		Play.Run("click Bet50", "click card19", "wait 6.5");
		Assert.Equal("9:00", Play.Text("timerText"));
		Assert.Contains("card20 is not clickable", Play.Run("click card20"));
		shown = Play.Run("wait 15.5", "show BottomPanel", "show andarCardCounter");
		Assert.Contains("cardPack(Clone): [19]\ncardPack(Clone): [28]\n", shown);
		Assert.Contains("RemainImg3: [8]", shown);
		Assert.Contains("andarCardCounter: 6", shown);
		Assert.Contains("Coin Lost: 50", Play.Run("key escape", "wait 10", "key escape", "show QuitPanel"));
		Assert.NotNull(GameObject.Find("RemainImg1"));

		string serverUrl = GameController.server_url;
		// A port with nothing listening makes the close request fail with the weak-connection
		// toast, and no loading object is left behind.
		GameController.server_url = "http://localhost:" + FreePort() + "/";
		Assert.Contains("toast: your internet connection too weak", Play.Run("click Close", "wait 1"));
		Assert.Null(GameObject.Find("loading"));
		// A path the server does not know gives the not-found toast, and the quit panel stays
		// open.
		GameController.server_url = serverUrl + "missing/";
		Assert.Contains("toast: not found", Play.Run("click Close", "wait 1"));
		Assert.NotNull(GameObject.Find("QuitPanel"));
		GameController.server_url = serverUrl;
		Play.Run("click Close", "wait 1");
		// The 50-coin loss is saved under player 7: 100000 - 50 = 99950.
		Assert.Equal(99950, server.coins["7"]);
		Assert.NotNull(GameObject.Find("HomePage"));
		server.Stop();
	}

	[Fact]
	public void PrivateTableWithoutTheRoomGoesHome() {
		Play.Start();
		Assert.Contains("toast: Could not join", Play.Run("click privateTable", "wait 1"));
		Assert.NotNull(GameObject.Find("HomePage"));
	}

	[Fact]
	public void HistoryScreenShowsOneRowARound() {
		GameServer server = StartServer();
		Play.Start();
		string shown = Play.Run("click publicTable", "wait 6", "click States", "wait 1", "show GameHistory(Clone)");
		Assert.Contains("HistoryCount: 10\nandar0: [12]\nandar1: [40]\nbahar0: [7]\nbahar1: [33]\nbahar2: [21]\nlast0: [5]\nlast1: [18]\nlast2: [44]\nHistoryCount: 9\n", shown);
		Assert.Contains("HistoryCount: 8\nandar0: [11]\nandar1: [25]\n", shown);
		Play.Run("key escape");
		Assert.Null(GameObject.FindGameObjectWithTag("history"));
		server.Stop();
		// Once the server is stopped, opening the history screen again ends in the weak-connection
		// message.
		Assert.Contains("your internet connection too weak", Play.Run("wait 6", "click States", "wait 1"));
	}
}
