/*
 * Plays the public table and the home screen with no server, checking printed text and
 * GameController's coin total. Each test starts the host fresh through Play and then clicks,
 * presses keys and waits in game seconds. Together they cover quitting, dealing and settling a
 * round, placing and refunding bets, and the sound switch.
 */
using System.IO;
using System;
using UnityEngine;
using Xunit;

public class TableTests {

	[Fact]
	public void HomeScreenShowsThePlayerAndQuits() {
		Play.Start("file://" + Path.Combine(AppContext.BaseDirectory, "Resources/images/bet.png"));
		string shown = Play.Run("show");
		Assert.Contains("player_name: Ravi Kumar", shown);
		Assert.Contains("player_email: 9876543210", shown);
		Assert.Contains("player_coin: 100000 Coin", shown);
		Assert.Contains("player_image: [bet]", shown);
		Play.Run("key escape");
		Assert.NotNull(GameObject.Find("QuitGameImage"));
		Play.Run("click QuitNo");
		Assert.Null(GameObject.Find("QuitGameImage"));
		Play.Run("key escape", "click QuitYes");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void PublicRoundDealsAllCardsAndSettlesTheBets() {
		Play.Start();
		string shown = Play.Run("click publicTable", "wait 1.5", "show newGameMsg");
		Assert.Contains("Please wait new game started in 4", shown);
		// A 10-coin bet on each of the 52 cards takes 52 × 10 = 520 coins.
		Play.Run("wait 4.5", "click Bet10");
		for (int i = 0; i < 52; i++) {
			Play.Run("click card" + i);
		}
		Assert.Equal(100000 - 520, GameController.totalAvailCoin);
		shown = Play.Run("wait 40", "show");
		Assert.Contains("andarCardCounter: 2", shown);
		Assert.Contains("baharCardCounter: 3", shown);
		// The long wait runs the round until it is settled, leaving 100 coins shown on each of the
		// three remaining images.
		shown = Play.Run("wait 928", "show BottomPanel");
		for (int i = 1; i <= 3; i++) {
			Assert.Contains("RemainCoin" + i + ": 100", shown);
			Assert.NotNull(GameObject.Find("RemainImg" + i));
		}
		// The first card is dealt before the bets: 48 cards lose, the last three win ten times over.
		Assert.Equal(100000 - 520 + 300, GameController.totalAvailCoin);
		shown = Play.Run("wait 10", "show baharCardCounter", "key escape", "show QuitPanel");
		Assert.Contains("baharCardCounter: 1", shown);
		// 100000 - 520 + 300 = 99780. Of that, 48 losing cards × 10 = 480 lost and 3 winning cards
		// × 100 = 300 won.
		Assert.Contains("Total Coin: 99780", shown);
		Assert.Contains("Coin Lost: 480", shown);
		Assert.Contains("Coin Wins: 300", shown);
		Play.Run("click Close");
		Assert.NotNull(GameObject.Find("HomePage"));
	}

	[Fact]
	public void BetMovesTheChosenCoinOntoTheCard() {
		Play.Start();
		Play.Run("click publicTable", "wait 6");
		Assert.Contains("Select a coin", Play.Run("click card7"));
		Assert.Equal(0, Play.Card("card7").CoinValue);
		// Two clicks with the 1000 coin put 2000 on card7 and leave 98000; the card's first child,
		// the coin, becomes visible.
		Play.Run("click Bet1000", "click card7", "click card7");
		Assert.Equal(98000, GameController.totalAvailCoin);
		Assert.Equal(2000, Play.Card("card7").CoinValue);
		Assert.True(GameObject.Find("card7").transform.GetChild(0).gameObject.activeSelf);
		// Ninety-eight more 1000-coin bets spend the remaining 98000, so card9 is refused for lack
		// of coin and gets nothing.
		for (int i = 0; i < 98; i++) {
			Play.Run("click card8");
		}
		Assert.Contains("Not enough coin", Play.Run("click card9"));
		Assert.Equal(0, GameController.totalAvailCoin);
		Assert.Equal(0, Play.Card("card9").CoinValue);
		// Twenty seconds later betting has closed and cards no longer respond.
		Assert.Contains("card9 is not clickable", Play.Run("wait 20", "click card9"));
	}

	[Fact]
	public void RefundYesReturnsTheCoinsAndNoKeepsThem() {
		Play.Start();
		// With the refund button on, clicking a card asks first; No keeps the 100-coin bet and
		// clears the card's selection.
		Play.Run("click publicTable", "wait 6", "click Bet100", "click card7", "click refundBtn", "click card7");
		Assert.Equal("Do you want to remove 100 coin?", Play.Text("refundMsg"));
		Play.Run("click RefundNo");
		Assert.Equal(99900, GameController.totalAvailCoin);
		Assert.False(Play.Card("card7").isSelected);
		// Yes returns the 100 coins and hides the card's coin again.
		Play.Run("click card7", "click RefundYes");
		Assert.Equal(100000, GameController.totalAvailCoin);
		Assert.Equal(0, Play.Card("card7").CoinValue);
		Assert.False(GameObject.Find("card7").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void SoundsPlayUntilTheSoundButtonTurnsThemOff() {
		Play.Start();
		// Before the switch, the clock, the coin and the looping background music are printed.
		string played = Play.Run("click publicTable", "wait 6", "click Bet10", "click card1", "click Music");
		Assert.Contains("sound: clock", played);
		Assert.Contains("sound: coin", played);
		Assert.Contains("sound: background (loop)", played);
		// Once SoundButton is clicked, the same actions and 30 seconds of play print no sound at
		// all.
		Play.Run("click SoundButton");
		Assert.DoesNotContain("sound:", Play.Run("click Bet10", "click card1", "click Music", "wait 30"));
	}
}
