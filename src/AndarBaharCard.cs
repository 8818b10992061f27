using UnityEngine;

/// <summary>
/// A dealt card (the "cardPack" prefab): keeps the number of the card it shows.
/// </summary>
public class AndarBaharCard : MonoBehaviour {
	public int cardNumber;

	public void setCardNumber(int cardNumber) {
		this.cardNumber = cardNumber;
	}
}
