/*
 * Fills in and closes an end-of-game summary panel. While enabled it listens to
 * GameController.onQuitGamePanel; when that event fires it writes the player's name, stored coin
 * balance and GameController's won and lost totals into the texts, then hides the loading spinner.
 * Close clears those totals and then either posts the balance to the server on a private table or
 * goes straight to HomeScene on a public one. The post runs as a coroutine that waits for the
 * reply, hides the spinner, and either returns home or shows the server's message as a toast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class QuitGameScene : MonoBehaviour {
	public Text userName;
	public Text totalCoin;
	public Text lostCoin;
	public Text handWon;
	public GameObject loading;
	// Use this for initialization
	void Start ()
	{
	
	}
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the handler only runs while this panel
	/// is active.
	/// </summary>
	void OnEnable()
	{
		GameController.onQuitGamePanel += onQuitGamePanel;
	}
	void OnDisable()
	{
		GameController.onQuitGamePanel -= onQuitGamePanel;
	}
	void onQuitGamePanel()
	{
		userName.text = PlayerPrefs.GetString ("name");
		print ("total coin " + PlayerPrefs.GetString ("coin"));
		print ("totalCoinWon coin " + GameController.totalCoinWon);
		print ("totalCoinLost coin " + GameController.totalCoinLost);
		totalCoin.text = "Total Coin: " + PlayerPrefs.GetString ("coin");
		lostCoin.text = "Coin Lost: " +GameController.totalCoinLost;
		handWon.text = "Coin Wins: " + GameController.totalCoinWon;
		// If no spinner was assigned in the Inspector, it is looked up in the scene by the name
		// "loading".
		if (loading == null) loading = GameObject.Find ("loading");
		loading.SetActive(false);
	}
	// Update is called once per frame
	void Update ()
	{
		// While the spinner is visible it turns 2 degrees per frame.
		if (loading.activeSelf) 
		{
			
			loading.transform.Rotate (Vector3.back, 2);
		}
	}
	public void Close()
	{
		// The totals are cleared before the branch, so they are reset whichever table type is
		// stored.
		GameController.totalCoinWon = 0;
		GameController.totalCoinLost = 0;
		string TableType = PlayerPrefs.GetString ("TableType");
		print ("table type is " + TableType);
		// If TableType is neither "private" nor "public", nothing more happens.
		if (TableType.Equals("private")) 
		{
			// The whole stored balance is sent; int.Parse throws if the stored string is not a
			// whole number.
			sendCoin (int.Parse (PlayerPrefs.GetString("coin")));
		} 
		else if (TableType.Equals("public")) 
		{
			SceneManager.LoadSceneAsync ("HomeScene");
		}
	}
	public void sendCoin(int betcoin)
	{
		loading.SetActive (true);
		string idString = PlayerPrefs.GetString ("id");
		print ("string id  is " + idString);
		int id = int.Parse (idString);
		print ("int is  is " + id);
		WWWForm form = new WWWForm();
		form.AddField("id",id);
		form.AddField("coin",betcoin);

		WWW www = new WWW (GameController.saveCoin_url, form);
		StartCoroutine(ServerRequest (www));
	}
	IEnumerator ServerRequest(WWW www)
	{
		// Yielding the WWW suspends the coroutine until the request finishes.
		yield return www;
		if (www.error == null) 
		{
			string response = www.text;
			print ("response "+response);
			var dictionary = JSON.Parse(response);
			if(dictionary != null)
			{
				
				string result = dictionary["result"];
				string message = dictionary["message"];
				var serverData = dictionary ["data"];
				loading.SetActive(false);
				print ("result is " + result+"msg "+message + " server data" + serverData);
				// Only the result "1" counts as success; any other result shows the server's
				// message, and a reply that cannot be parsed just hides the spinner.
				if (result.Equals ("1")) 
				{
					SceneManager.LoadSceneAsync("HomeScene");
					GameController.showToast("coin saved");
				} 
				else 
				{
					GameController.showToast (dictionary["message"]);
				}
			}
			else{
				loading.SetActive(false);
			}
		}
		else
		{
			loading.SetActive(false);
			GameController.showToast ("your internet connection too weak. check your internet connection and try Again?");
		}
	}
}
