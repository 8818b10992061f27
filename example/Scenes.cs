// The scenes and the GameHistory prefab, built in code: just the objects, names, tags and field
// links that the scripts find or use, and the buttons a player presses, wired to their handlers.
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public static class Scenes {

	/// <summary>
	/// Must run before the first SceneManager.LoadScene, as in Host.Start, because Engine.LoadScene
	/// throws for a scene with no builder. The two scene builders are only stored here and run each
	/// time their scene loads, but GameHistory() runs once, here.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("HomeScene", HomeScene);
		Engine.RegisterScene("GameScene", GameScene);
		Resources.Register("GameHistory", GameHistory());
	}

	/// <summary>
	/// With a null parent the object is left without one, as for the Canvas roots, the GameHistory
	/// root and the cell.
	/// </summary>
	static GameObject Node(string name, GameObject parent, string tag = "Untagged") {
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		if (parent != null) {
			obj.transform.SetParent(parent.transform);
		}
		return obj;
	}

	static Text Label(string name, GameObject parent) {
		return Node(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Host.Click looks the object up by this name and invokes this onClick, so the name is what a
	/// player types after click; the listener stays bound to the script instance built alongside
	/// it.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Action click, string tag = "Untagged") {
		GameObject obj = Node(name, parent, tag);
		obj.AddComponent<Image>();
		obj.AddComponent<Button>().onClick.AddListener(click);
		return obj;
	}

	/// <summary>
	/// Builds under a root named Canvas, the name Host.Show searches when given no NAME. It runs
	/// from Engine's end-of-frame step with Engine.loading set, and once it returns Engine sends
	/// activation messages to each active root.
	/// </summary>
	static void HomeScene() {
		GameObject canvas = Node("Canvas", null);
		HomePageController home = Node("HomePage", canvas).AddComponent<HomePageController>();
		home.player_name = Label("player_name", canvas).gameObject;
		home.player_email = Label("player_email", canvas).gameObject;
		home.player_coin = Label("player_coin", canvas).gameObject;
		home.player_image = Node("player_image", canvas);
		home.player_image.AddComponent<Image>();
		Button("publicTable", canvas, home.publicTable);
		Button("privateTable", canvas, home.PrivateTable);
		home.QuitGameImage = Node("QuitGameImage", canvas);
		// QuitYes and QuitNo are children of QuitGameImage, so they are active only while it is.
		QuitGame quit = home.QuitGameImage.AddComponent<QuitGame>();
		Button("QuitYes", home.QuitGameImage, quit.YesButton);
		Button("QuitNo", home.QuitGameImage, quit.NoButton);
	}

	static void GameScene() {
		GameObject canvas = Node("Canvas", null);
		GameObject popupObject = Node("refundCoinPopup", canvas);
		RefundCoinPopup popup = popupObject.AddComponent<RefundCoinPopup>();
		popup.msgText = Label("refundMsg", popupObject);
		Button("RefundYes", popupObject, popup.yesButtonAction);
		Button("RefundNo", popupObject, popup.NoButtonAction);

		GameObject newGamePanel = Node("StartNewGame", canvas);
		newGamePanel.AddComponent<StartNewGame>().msgText = Label("newGameMsg", newGamePanel).gameObject;

		GameControls table = Node("GameControls", canvas).AddComponent<GameControls>();
		table.StartNewGamePanel = newGamePanel;
		table.startNewgamePanel = newGamePanel;
		table.totalCoin = Label("totalAvailCoin", canvas);
		table.timer = Label("timerText", Node("Timer", canvas));
		Label("andarCardCounter", canvas);
		Label("baharCardCounter", canvas);
		Button("SoundButton", canvas, table.SoundButton);

		GameObject panel = Node("Panel", canvas);
		table.Bet10 = Button("Bet10", panel, table.BetCoin10, "coinButton");
		table.Bet50 = Button("Bet50", panel, table.BetCoin50, "coinButton");
		table.Bet100 = Button("Bet100", panel, table.BetCoin100, "coinButton");
		table.Bet200 = Button("Bet200", panel, table.BetCoin200, "coinButton");
		table.Bet500 = Button("Bet500", panel, table.BetCoin500, "coinButton");
		table.Bet1000 = Button("Bet1000", panel, table.BetCoin1000, "coinButton");
		// The 52 cards carry the tag Card, which GameController.findBetCard searches, matching a
		// card by its Image's sprite name; these Images start with no sprite, so no card matches
		// until one is given.
		for (int i = 0; i < 52; i++) {
			GameObject card = Node("card" + i, panel, "Card");
			card.AddComponent<Image>();
			CardScript script = card.AddComponent<CardScript>();
			card.AddComponent<Button>().onClick.AddListener(script.onCardClick);
			// CardScript.showCoin toggles only children named Image. It starts inactive, as a new
			// card holds no coins, and Host.Show skips inactive objects, so it prints [coin] only
			// for cards holding a bet.
			GameObject coin = Node("Image", card);
			coin.AddComponent<Image>().sprite = new Sprite { name = "coin" };
			coin.SetActive(false);
		}
		Node("start", canvas).transform.position = new Vector3(0, 300, 0);
		Node("end", canvas);
		table.ApplyBetBtn = Button("ApplyBetBtn", canvas, table.ApplyBet);
		table.refundBtn = Button("refundBtn", canvas, table.onRefundCardCoin);
		table.cancelCoin = Node("cancelCoin", canvas);
		table.CancelText = Label("CancelText", table.cancelCoin);
		Button("States", canvas, table.StateButtonAction);

		GameObject bottomObject = Node("BottomPanel", canvas);
		BottomPanel bottom = bottomObject.AddComponent<BottomPanel>();
		Node("cardPack", bottomObject).AddComponent<Image>().gameObject.AddComponent<AndarBaharCard>();
		Node("andar", bottomObject);
		Node("bahar", bottomObject);
		Node("CardAndar", bottomObject).transform.position = new Vector3(0, -100, 0);
		Node("CardBahar", bottomObject).transform.position = new Vector3(0, -200, 0);
		for (int i = 1; i <= 3; i++) {
			Node("RemainImg" + i, bottomObject).AddComponent<Image>();
		}
		bottom.RemainCoin1 = Label("RemainCoin1", bottomObject).gameObject;
		bottom.RemainCoin2 = Label("RemainCoin2", bottomObject).gameObject;
		bottom.RemainCoin3 = Label("RemainCoin3", bottomObject).gameObject;
		bottom.CoinAnimation = Label("CoinAnimation", bottomObject).gameObject;
		bottom.CAnimation = Node("CAnimation", bottomObject).AddComponent<ParticleSystem>();
		bottom.resetAnimation = Node("resetAnimation", bottomObject).AddComponent<ParticleSystem>();
		Node("stopLoserAnimation", bottomObject);
		Button("Music", canvas, bottom.PlayMusic);

		table.quitPanel = Node("QuitPanel", canvas);
		QuitGameScene quit = table.quitPanel.AddComponent<QuitGameScene>();
		quit.userName = Label("userName", table.quitPanel);
		quit.totalCoin = Label("totalCoin", table.quitPanel);
		quit.lostCoin = Label("lostCoin", table.quitPanel);
		quit.handWon = Label("handWon", table.quitPanel);
		quit.loading = Node("loading", table.quitPanel);
		Button("Close", table.quitPanel, quit.Close);

		GameObject sound = Node("Sound", canvas);
		sound.AddComponent<AudioSource>();
		SoundHandler handler = sound.AddComponent<SoundHandler>();
		handler.LoserSoundClip = Clip("loser");
		handler.DistributeSoundClip = Clip("distribute");
		handler.clockSound = Clip("clock");
		handler.stopBettingSound = Clip("stopBetting");
		handler.backgroundSound = Clip("background");
		handler.CoinSound = Clip("coin");
		handler.WinnerSound = Clip("winner");

		// appwarp's Start returns at once unless PlayerPrefs TableType is private; only then does
		// it connect and poll the client each Update.
		Node("appwarp", canvas).AddComponent<appwarp>();
	}

	/// <summary>
	/// Each call gives a new AudioClip that carries only a name.
	/// </summary>
	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>The history screen: a root tagged "history" with GameState, and its row prefab.</summary>
	static GameObject GameHistory() {
		GameObject root = Node("GameHistory", null, "history");
		GameState state = root.AddComponent<GameState>();
		state.Container = Node("Container", root);
		state.loading = Node("historyLoading", root);

		// The row template has no parent, so it stands apart from the GameHistory root; the one
		// object is registered as the cell resource and linked to state.cell.
		GameObject cell = Node("cell", null);
		cardDetail detail = cell.AddComponent<cardDetail>();
		detail.HistoryCount = Label("HistoryCount", cell).gameObject;
		detail.Andar = Node("Andar", cell);
		detail.Bahar = Node("Bahar", cell);
		// 26 andar and 26 bahar slots, andar0 to andar25 and bahar0 to bahar25, as many in all as
		// the 52 bet cards.
		for (int i = 0; i < 26; i++) {
			Node("andar" + i, detail.Andar).AddComponent<Image>();
			Node("bahar" + i, detail.Bahar).AddComponent<Image>();
		}
		detail.last = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			detail.last[i] = Node("last" + i, cell);
			detail.last[i].AddComponent<Image>();
		}
		Resources.Register("cell", cell);
		state.cell = cell;
		return root;
	}
}
