using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared state and its events: the scripts raise an event through one of the show/play
/// methods, and the panels, sounds and animations that subscribe to it answer.
/// </summary>
public class GameController {

	public static int totalAvailCoin = 100000;
	public static int cancelBetCoin = 0;
	public static int Coin = 0;
	public static int bet10 = 10;
	public static int bet50 = 50;
	public static int bet100 = 100;
	public static int bet200 = 200;
	public static int bet500 = 500;
	public static int bet1000 = 1000;
	public static int newGameTime = 5;
	public static int timer = 30;
	public static bool isSoundOn = true;
	public static int totalCoinWon = 0;
	public static int totalCoinLost = 0;
	public static bool ActivateGame = false;
	public static List<BetCard> myCardList = new List<BetCard>();

	// A bet on one of the last three cards wins this many times its coins.
	public const int winMultiplier = 10;
	public static string server_url = "http://localhost:8080/";
	public static string history_url { get { return server_url + "history"; } }
	public static string saveCoin_url { get { return server_url + "saveCoin"; } }

	public delegate void RefundCoin();
	public delegate void ShowPopup(string card, string coin);
	public delegate void yesAction();
	public delegate void NoAction();
	public delegate void RecivedMassage(string sender, string msg);
	public delegate void ErrorMsg();
	public delegate void WinnerAnimation(int coin);
	public delegate void LossAnimation(int coin);
	public delegate void ResetGameAnimation();

	public static event RefundCoin onRefundCoin;
	public static event ShowPopup onShowPopup;
	public static event yesAction onYesAction;
	public static event NoAction onNoAction;
	public static event RecivedMassage onRecivedMassage;
	public static event ErrorMsg onErrorMsg;
	public static event WinnerAnimation onWinnerAnimation;
	public static event LossAnimation onLossAnimation;
	public static event ResetGameAnimation onResetGameAnimation;
	public static event Action onNewGameStartPanel;
	public static event Action onHideGameStartPanel;
	public static event Action onQuitGamePanel;
	public static event Action onBetSound;
	public static event Action onLossSound;
	public static event Action onTimerSound;
	public static event Action onStopSound;
	public static event Action onCoinSound;
	public static event Action onSelectCoinSound;
	public static event Action onWinnerSound;
	public static event Action onBackgroundSound;

	public static void showRefundCoin() { if (onRefundCoin != null) onRefundCoin(); }
	public static void showPopup(string card, string coin) { if (onShowPopup != null) onShowPopup(card, coin); }
	public static void ShowYesAction() { if (onYesAction != null) onYesAction(); }
	public static void ShowNoAction() { if (onNoAction != null) onNoAction(); }
	public static void showRecivedMassage(string sender, string msg) { if (onRecivedMassage != null) onRecivedMassage(sender, msg); }
	public static void showErrorMsg() { if (onErrorMsg != null) onErrorMsg(); }
	public static void showResetGameAnimation() { if (onResetGameAnimation != null) onResetGameAnimation(); }
	public static void showNewGameStartPanel() { if (onNewGameStartPanel != null) onNewGameStartPanel(); }
	public static void showHideGameStartPanel() { if (onHideGameStartPanel != null) onHideGameStartPanel(); }
	public static void playBetSound() { if (onBetSound != null) onBetSound(); }
	public static void playLossSound() { if (onLossSound != null) onLossSound(); }
	public static void playTimerSound() { if (onTimerSound != null) onTimerSound(); }
	public static void stopPlayingSound() { if (onStopSound != null) onStopSound(); }
	public static void playCoinSound() { if (onCoinSound != null) onCoinSound(); }
	public static void PlaySelectCoinSound() { if (onSelectCoinSound != null) onSelectCoinSound(); }
	public static void playWinnerSound() { if (onWinnerSound != null) onWinnerSound(); }
	public static void playBackgroundSound() { if (onBackgroundSound != null) onBackgroundSound(); }

	/// <summary>
	/// The quit panel shows and saves the balance stored as PlayerPrefs "coin".
	/// </summary>
	public static void showQuitGamePanel() {
		PlayerPrefs.SetString("coin", "" + totalAvailCoin);
		if (onQuitGamePanel != null) onQuitGamePanel();
	}

	public static void showToast(string msg) {
		Debug.Log("toast: " + msg);
	}

	public static bool CheakInternetConnectivity() {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			showToast("No internet connection. Check your connection and try again.");
			return false;
		}
		return true;
	}

	/// <summary>
	/// A card dealt to Andar or Bahar: the coins on the bet card showing that card are lost.
	/// </summary>
	public static void showAndarCard(int cardNumber) {
		loseBet(cardNumber);
	}

	public static void showBaharCard(int cardNumber) {
		loseBet(cardNumber);
	}

	static void loseBet(int cardNumber) {
		CardScript card = findBetCard(cardNumber);
		if (card == null || card.CoinValue == 0) {
			return;
		}
		int coin = card.CoinValue;
		totalCoinLost += coin;
		card.reset();
		if (onLossAnimation != null) onLossAnimation(coin);
		playLossSound();
	}

	/// <summary>
	/// One of the last three cards: the coins on its bet card win winMultiplier times over, shown in
	/// coinText and added to the balance by the winner animation.
	/// </summary>
	public static void showLast3Card(int cardNumber, GameObject coinText) {
		CardScript card = findBetCard(cardNumber);
		if (card == null || card.CoinValue == 0) {
			return;
		}
		int win = card.CoinValue * winMultiplier;
		coinText.GetComponent<Text>().text = "" + win;
		totalCoinWon += win;
		card.reset();
		if (onWinnerAnimation != null) onWinnerAnimation(win);
		playWinnerSound();
	}

	/// <summary>
	/// The bet card whose Image shows card cardNumber.
	/// </summary>
	static CardScript findBetCard(int cardNumber) {
		foreach (GameObject card in GameObject.FindGameObjectsWithTag("Card")) {
			Sprite sprite = card.GetComponent<Image>().sprite;
			if (sprite != null && sprite.name == "" + cardNumber) {
				return card.GetComponent<CardScript>();
			}
		}
		return null;
	}
}
