/*
 * Confirmation popup for removing a pending bet. Yes adds GameController.cancelBetCoin back to
 * totalAvailCoin and clears the coin from every selected card; No drops the amount. Both then
 * notify GameController and hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefundCoinPopup : MonoBehaviour {
	// Use this for initialization
	public string cardname;
	public Text msgText;
	void Start () 
	{
		msgText.text = "Do you want to remove Coin?";
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void yesButtonAction()
	{
		// For example, 500 available plus 100 cancelled gives 600; clearing cancelBetCoin next
		// prevents a second refund.
		GameController.totalAvailCoin = GameController.totalAvailCoin + GameController.cancelBetCoin;
		print ("cancel bet coin is "+ GameController.cancelBetCoin);
		GameController.cancelBetCoin = 0;
		GameObject[] AllCards = GameObject.FindGameObjectsWithTag("Card");
		foreach(GameObject card in AllCards)
		{
			if(card.GetComponent<CardScript>().isSelected)
			{
				card.GetComponent<CardScript>().CoinValue = 0;
				for (int i=0; i<card.transform.childCount; i++) 
				{
					// Each child named "Image" is hidden, which removes the chip shown on the
					// card.
					if (card.transform.GetChild(i).name.Equals ("Image")) 
					{
						card.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
		}

		GameController.ShowYesAction();
		this.gameObject.SetActive(false);
	}
	public void NoButtonAction()
	{
		GameController.cancelBetCoin = 0;
		GameController.ShowNoAction ();
		this.gameObject.SetActive (false);
	}
}
