using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bet card: a tap puts the chosen coin on it, or in refund mode marks its coins to be taken
/// back. The child "Image" shows while the card holds coins.
/// </summary>
public class CardScript : MonoBehaviour {
	public bool isSelected = false;
	public int CoinValue = 0;

	void OnEnable() {
		GameController.onYesAction += Deselect;
		GameController.onNoAction += Deselect;
	}

	void OnDisable() {
		GameController.onYesAction -= Deselect;
		GameController.onNoAction -= Deselect;
	}

	void Deselect() {
		isSelected = false;
	}

	public void onCardClick() {
		if (!FindObjectOfType<GameControls>().refundCheak) {
			if (CoinValue > 0) {
				isSelected = true;
				GameController.cancelBetCoin += CoinValue;
				GameController.showPopup(name, "" + CoinValue);
			}
			return;
		}
		if (GameController.Coin == 0) {
			GameController.showToast("Select a coin first.");
			return;
		}
		if (GameController.totalAvailCoin < GameController.Coin) {
			GameController.showToast("Not enough coin for this bet.");
			return;
		}
		GameController.totalAvailCoin -= GameController.Coin;
		CoinValue += GameController.Coin;
		showCoin(true);
		GameController.playCoinSound();
		GameController.showRefundCoin();
	}

	public void reset() {
		isSelected = false;
		CoinValue = 0;
		showCoin(false);
	}

	void showCoin(bool show) {
		foreach (Transform child in transform) {
			if (child.name.Equals("Image")) {
				child.gameObject.SetActive(show);
			}
		}
	}
}
