/*
 * Shows the stored name, mobile number and coin balance, loads the profile picture from the stored
 * image URL and opens the game scene as a public or private table. Start writes 100000 into the
 * stored coin before reading it, so PrivateTable's parse reads that value. publicTable sets the
 * same amount on GameController directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomePageController : MonoBehaviour {
	public GameObject QuitGameImage;
	public GameObject player_name;
    public GameObject player_email;
	public GameObject player_image;
	public GameObject player_coin;
		
    void Start () {
			string image= PlayerPrefs.GetString ("fb_image");
			PlayerPrefs.SetString ("coin","100000");
			QuitGameImage.SetActive (false);
			player_name.GetComponent<Text>().text = PlayerPrefs.GetString("name");
			player_email.GetComponent<Text>().text = PlayerPrefs.GetString("mobile");
			player_coin.GetComponent<Text>().text =PlayerPrefs.GetString("coin")+" Coin";
			GameController.totalAvailCoin = 100000;
			WWW jsonRequest = new WWW (image);
			StartCoroutine (ServerRequest (jsonRequest));
		}
	IEnumerator ServerRequest(WWW www) {
		yield return www;

		// check for errors
		if (www.error == null && www.texture!=null) {
			// The sprite covers the whole downloaded texture, with its pivot at the bottom-left
			// corner.
			player_image.GetComponent<Image>().sprite= Sprite.Create(www.texture,new Rect(0, 0, www.texture.width, www.texture.height),new Vector2(0,0));
		}
	} 

		
	void Update () {
		Application.runInBackground = true;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape only shows the quit image; closing it is left to that image's own
				// controls.
				QuitGameImage.SetActive(true);

			}
		}
		
	public void publicTable(){
		GameController.isSoundOn = true;
		GameController.totalAvailCoin=100000;
		PlayerPrefs.SetString("TableType","public");
		SceneManager.LoadSceneAsync("GameScene");
	}

	public void PrivateTable(){
		int coin=int.Parse(PlayerPrefs.GetString("coin"));
		print("coin is "+coin);
		GameController.totalAvailCoin = coin;
		GameController.isSoundOn = true;
		// The scene loads only when the connectivity check passes; otherwise the button press
		// changes only the coin and sound settings.
		if(GameController.CheakInternetConnectivity()){
			PlayerPrefs.SetString("TableType","private");
			SceneManager.LoadSceneAsync("GameScene");
		}
	}
	
}
