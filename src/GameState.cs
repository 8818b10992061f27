/*
 * Loads the game history from GameController.history_url when the scene starts and fills Container
 * with one cell prefab per entry, spinning the loading image until the request ends. Escape
 * returns to GameScene. History is a serializable record of the Andar, Bahar and last three cards
 * that round-trips through JsonUtility, and toObjects splits '@'-separated rows back into objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssemblyCSharp;

public class GameState : MonoBehaviour {
	public GameObject Container;
	public GameObject cell;
	public GameObject loading;
	SimpleJSON.JSONNode AndarCardList= new SimpleJSON.JSONNode();
	SimpleJSON.JSONNode BaharCardList= new SimpleJSON.JSONNode();
	SimpleJSON.JSONNode Last= new SimpleJSON.JSONNode();
	SimpleJSON.JSONNode HistoryList= new SimpleJSON.JSONNode();
	void Start () {
		GetServerData ();
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SceneManager.LoadSceneAsync ("GameScene");
		}
		if (loading.activeSelf) {
			// Turns the loader 3 degrees each frame while it is visible, so its speed follows the
			// frame rate.
			loading.transform.Rotate(Vector3.back, 3f);
		}
	}

	public void DestroyHistory(){
		GameObject history = GameObject.FindGameObjectWithTag ("history");
		if(history){
			Destroy(history);
		}

	}
	public void GetServerData() {
		print ("GetServerData");
		WWW jsonRequest = new WWW (GameController.history_url);
		StartCoroutine (ServerRequest (jsonRequest));
	}
	/// <summary>
	/// Waits for the download, then hides the loader and shows a toast on every path. A result of
	/// "1" builds the cells, any other result shows the server message, an unparsable body shows a
	/// generic notice, and a transport error shows a connection message.
	/// </summary>
	IEnumerator ServerRequest(WWW www) {
		yield return www;

		// check for errors
		if (www.error == null) {
			string response = www.text;
			print ("response "+response);
			SimpleJSON.JSONNode jsonResponse = SimpleJSON.JSON.Parse(response);
			if(jsonResponse!=null){
				String result= jsonResponse["result"];
				String msg=jsonResponse["message"];
				SimpleJSON.JSONNode json=jsonResponse["data"];
				print("result is "+result +"msg "+ msg +" server data" + (string)json);
				if(result.Equals("1")){
					loading.SetActive(false);
					GameController.showToast(" "+msg);
					for(int i=0;i<json.Count;i++){
						GameObject gobj=Instantiate(cell);
						gobj.transform.SetParent(Container.transform);
						gobj.transform.localScale = new Vector3 (1f, 1f, 1f);
						// Each cell gets its JSON entry and a number counting down from 10, so
						// entries 0 to 9 get 10 to 1 and later entries get 0 or less.
						gobj.GetComponent<cardDetail>().UpdateCell(json [i],10-i);
					}

				}else{
					loading.SetActive(false);
					GameController.showToast (jsonResponse ["message"]);
				}
			}else{
				loading.SetActive(false);
				GameController.showToast ("server is not responded.");
			}


		} else {
			loading.SetActive(false);
			GameController.showToast ("your internet connection too weak. check your internet connection and try Again?");
		}

	}
		


}

[System.Serializable]
public class History{
	public System.Collections.ArrayList AndarCards;
	public System.Collections.ArrayList BaharCards;
	public System.Collections.ArrayList Last3Cards;
	public History(System.Collections.ArrayList AndarCards, System.Collections.ArrayList BaharCards, System.Collections.ArrayList Last3Cards){
		this.AndarCards=AndarCards;
		this.BaharCards=BaharCards;
		this.Last3Cards=Last3Cards;
	}
		
	public string toJsonString(){
		return JsonUtility.ToJson (this);
	}

	/// <summary>
	/// Null or empty input returns an empty list. Rows of length 2 or less, such as the empty piece
	/// after a final '@', are skipped.
	/// </summary>
	public static System.Collections.ArrayList toObjects (string fileData)
	{
		System.Collections.ArrayList obj = new System.Collections.ArrayList();

		if(fileData == null  || fileData.Length == 0) return obj;    

		string[] rows = fileData.Split('@'); //seperate each row.
		foreach (string row in rows)
		{		
			Debug.Log(row);
			if(row!=null  && row.Length >2)
				obj.Add(JsonUtility.FromJson<History>(row));	//add history object from text row data.
		}
		return obj;
	}
}
