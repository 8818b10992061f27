/*
 * Drives the card-dealing visuals of an Andar Bahar table. Each dealt card is a clone of the
 * cardPack object with its sprite loaded from Resources "cards/<number>". Live deals tween the
 * clone to the andar or bahar strip, while backup deals place it at once. The three final cards
 * fly to holder images that take over their sprite. Win, loss and reset effects run from
 * GameController events subscribed in OnEnable, and the win path credits
 * GameController.totalAvailCoin after a chain of delayed coroutines. clearSecne tears the round
 * down, and sendCoin posts a coin amount to the server.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;



using System.Collections.Generic;

using SimpleJSON;
public class BottomPanel : MonoBehaviour {
		
		string Filepath = string.Empty;
		GameObject cardPack;
		GameObject panel;
		Vector3 andar;
		Vector3 bahar;
		/// <summary>
		/// Card numbers dealt this round in deal order, filled by all four deal methods and emptied
		/// only in clearSecne.
		/// </summary>
		ArrayList DistributedCardArray = new ArrayList();
		Vector3 RemainImg1;
		Vector3 RemainImg2;
		Vector3 RemainImg3;
		GameObject RemainingCard1;
		GameObject RemainingCard2;
		GameObject RemainingCard3;
		public GameObject RemainCoin1;
		public GameObject RemainCoin2;
		public GameObject RemainCoin3;
		
		int counter = 0;
		public Text cardTimer;
		bool Timer = false;
		float secondsCount=5f;
		public bool cheakBahar = false;
		public bool cheakCardStatus = true;
		int cardCounter = 0;
		List<BetCard> copyList=new List<BetCard>();
		/// <summary>
		/// Finds scene objects by name, so each named object must exist when the component starts.
		/// The strip anchor positions are read once here, so moving CardAndar or CardBahar later
		/// does not shift where new cards land. The coin label's start position is saved so every
		/// win or loss animation restarts from the same spot.
		/// </summary>
		void Start(){
			GameController.myCardList.Clear();
			Timer=true;
			panel=GameObject.Find("Panel");
			cardPack=GameObject.Find("cardPack");
			baharStrip=GameObject.Find("bahar");
			andarStrip=GameObject.Find("andar");
			andar=GameObject.Find("CardAndar").transform.position;
			bahar=GameObject.Find("CardBahar").transform.position;
			RemainingCard1=GameObject.Find("RemainImg1");
			RemainingCard1.SetActive(false);
			RemainingCard2=GameObject.Find("RemainImg2");
			RemainingCard2.SetActive(false);
			RemainingCard3=GameObject.Find("RemainImg3");
			RemainingCard3.SetActive(false);
			ActualPositionAnimationText=CoinAnimation.transform.position;
		}
		public void PlayMusic() {
			GameController.playBackgroundSound();
		}
		void Update(){

		}
		ArrayList checkedCard = new ArrayList();
		public void CardStatus()
		{
		}
		/// <summary>
		/// Creates the card at the deck position and lets SendAndarCard tween it. It is parented to
		/// the andar strip's parent rather than the strip itself, unlike BackupCardAndar, so
		/// clearSecne's strip loop does not remove it.
		/// </summary>
		public void sendCardAndar(int cardNumber,int count)
		{
			GameObject daalCard=Instantiate(cardPack);
			daalCard.GetComponent<AndarBaharCard>().setCardNumber(cardNumber);
			daalCard.GetComponent<Image>().sprite=Resources.Load<Sprite>("cards/"+cardNumber);
			DistributedCardArray.Add(cardNumber);
			JSONClass joArray = new JSONClass();
			joArray.Add("card",cardNumber+"");
			CardStatus();
		
			daalCard.transform.parent=andarStrip.transform.parent;
			daalCard.transform.position=cardPack.transform.position;
			daalCard.transform.localScale=new Vector3(1,1,1);
			SendAndarCard(daalCard, cardNumber, count);
			counter++;
		}
		public void sendCardBahar(int cardNumber,int count)
		{
			GameObject baharCard=Instantiate(cardPack);
			baharCard.GetComponent<AndarBaharCard>().setCardNumber(cardNumber);
			baharCard.GetComponent<Image>().sprite=Resources.Load<Sprite>("cards/"+cardNumber);
			DistributedCardArray.Add(cardNumber);
			JSONClass joArray = new JSONClass();
			joArray.Add("card",cardNumber+"");
			CardStatus();
			baharCard.transform.parent=baharStrip.transform.parent;
			baharCard.transform.position=cardPack.transform.position;
			baharCard.transform.localScale=new Vector3(1,1,1);
			SendbaharCard(baharCard,cardNumber,count);
			counter++;
		}
		Sprite foldCard;
		public void ButtonPress(){
			print ("ButtonPress working");
		}
		/// <summary>
		/// Places a card directly, with no tween and no GameController.showAndarCard call.
		/// SetSiblingIndex(childCount) draws it after the strip's existing cards. With space 2 it
		/// sits at andar.x + 0.6.
		/// </summary>
		public void BackupCardAndar(int cardNumber,int space){
			GameObject daalCard1=Instantiate(cardPack);
			daalCard1.GetComponent<Image>().sprite=Resources.Load<Sprite>("cards/"+cardNumber);
			daalCard1.GetComponent<AndarBaharCard>().setCardNumber(cardNumber);
			DistributedCardArray.Add(cardNumber);
			JSONClass joArray = new JSONClass();
			joArray.Add("card",cardNumber+"");
			CardStatus();
			daalCard1.transform.parent=andarStrip.transform;
			daalCard1.transform.SetSiblingIndex(andarStrip.transform.childCount);
			daalCard1.transform.position=new Vector3(andar.x+0.3f*space,andar.y,andar.z);
			daalCard1.transform.localScale=new Vector3(1,1,1);
		}
		/// <summary>
		/// Bahar counterpart of BackupCardAndar, with the same placement rule measured from the
		/// CardBahar anchor.
		/// </summary>
		public void BackupCardBahar(int cardNumber,int space){
			GameObject baharCard1=Instantiate(cardPack);
			baharCard1.GetComponent<AndarBaharCard>().setCardNumber(cardNumber);
			baharCard1.GetComponent<Image>().sprite=Resources.Load<Sprite>("cards/"+cardNumber);
			DistributedCardArray.Add(cardNumber);
			JSONClass joArray = new JSONClass();
			joArray.Add("card",cardNumber+"");
			CardStatus();
			baharCard1.transform.parent=baharStrip.transform;
			baharCard1.transform.SetSiblingIndex(baharStrip.transform.childCount);
			baharCard1.transform.position=new Vector3(bahar.x+0.3f*space,bahar.y,bahar.z);
			baharCard1.transform.localScale=new Vector3(1,1,1);
		}
		/// <summary>
		/// Hides the holder so it only reappears, with the new sprite, when destroyCard runs after
		/// the 1.5 second flight.
		/// </summary>
		public void LastCard1(int card)
		{
			RemainingCard1.SetActive(false);
			DistributeLast3Card(RemainingCard1, card, RemainCoin1);
		}
		public void LastCard2(int card)
		{
			RemainingCard2.SetActive(false);
			DistributeLast3Card(RemainingCard2, card, RemainCoin2);
		}
		public void LastCard3(int card)
		{
			RemainingCard3.SetActive(false);
			DistributeLast3Card(RemainingCard3, card, RemainCoin3);
		}
		/// <summary>
		/// Plays the loss sound one second after the coroutine starts.
		/// </summary>
		IEnumerator playLoserSound(){
			yield return new WaitForSeconds(1);
			GameController.playLossSound();
		}
		/// <summary>
		/// Each card is offset 0.3 world units to the right per count and moves there over one
		/// second. For example, count 0 lands on CardAndar and count 4 lands at andar.x + 1.2.
		/// </summary>
		public void SendAndarCard(GameObject card,int cardNumber,int count){
			iTween.MoveTo(card,new Vector3(andar.x+0.3f*count,andar.y,andar.z),1);
			GameController.showAndarCard(cardNumber);
		}
		private void gameloss_animation(GameObject card){
		}
		public void SendbaharCard(GameObject card,int cardNumber,int count){
			iTween.MoveTo(card,new Vector3(bahar.x+0.3f*count,bahar.y,bahar.z),1);
			GameController.showBaharCard(cardNumber);
		}
		/// <summary>
		/// The 1.5 second wait matches the tween time in DistributeLast3Card. The holder therefore
		/// takes the clone's sprite as the clone arrives, and the clone is then destroyed.
		/// </summary>
		IEnumerator destroyCard(GameObject card,GameObject holder,GameObject coin,int myCardNumber){
			yield return new WaitForSeconds(1.5f);
			holder.SetActive(true);
			holder.GetComponent<Image>().sprite=card.GetComponent<Image>().sprite;
			if (card) {
				Destroy(card);
			}
		}


		/// <summary>
		/// The clone is parented to this panel's transform and tweened to the holder's world
		/// position. The coin label text is cleared before GameController.showLast3Card receives
		/// it.
		/// </summary>
		public void DistributeLast3Card(GameObject position,int cardNumber,GameObject coinName){
			GameObject remainCard1=Instantiate(cardPack);
			remainCard1.GetComponent<Image>().sprite=Resources.Load<Sprite>("cards/"+cardNumber);
			remainCard1.transform.parent=this.transform;
			remainCard1.transform.position=cardPack.transform.position;
			coinName.GetComponent<Text>().text="";
			remainCard1.transform.localScale=new Vector3(1,1,1);
			iTween.MoveTo(remainCard1,new Vector3(position.transform.position.x,position.transform.position.y,position.transform.position.z),1.5f);
			GameController.showLast3Card(cardNumber, coinName);
			StartCoroutine(destroyCard(remainCard1,position,coinName,cardNumber));
		}
		public void HeighLightCard()
		{
			
			print ("card will be heighlighted " + cardPack.transform.name);
		}

		GameObject baharStrip;
		GameObject andarStrip;
		public GameObject CoinAnimation;
		public ParticleSystem CAnimation;
		public ParticleSystem resetAnimation;
		Vector3 ActualPositionAnimationText;
		public int userBetCoin;
		public bool isCardDistribute;
		public Camera MainCamera;
		/// <summary>
		/// Stores the amount in the userBetCoin field because addCoin reads it about two seconds
		/// later, so a second win inside that window replaces the amount. The sequence is: scale
		/// up, then after 1 second StopAnimation flies the label to totalAvailCoin, then after
		/// another second addCoin credits the coins.
		/// </summary>
		private void winneranimation(int userBetCoin){
			this.userBetCoin = userBetCoin;
			CoinAnimation.SetActive(true);
			CoinAnimation.GetComponent<Text>().text = "" + userBetCoin;
			CoinAnimation.transform.position = ActualPositionAnimationText;
			iTween.ScaleTo(CoinAnimation,iTween.Hash("scale",new Vector3(1,1,1),
				"speed",8f,
				"easetype","linear"));
			CAnimation.Clear();
			CAnimation.Play();
			StartCoroutine(StopAnimation());
		}
		/// <summary>
		/// Reset particles play for five seconds and are then cleared and stopped.
		/// </summary>
		private void GameResetAnimation(){
			resetAnimation.Clear();
			resetAnimation.Play();
			StartCoroutine(StopGameResetAnimation());
		}
		private IEnumerator StopGameResetAnimation(){
			yield return new WaitForSeconds(5f);
			resetAnimation.Clear();
			resetAnimation.Stop();
		}
		/// <summary>
		/// Looks up totalAvailCoin by name each time and shrinks the label while it travels for
		/// four seconds.
		/// </summary>
		private IEnumerator StopAnimation(){
			yield return new WaitForSeconds(1f);
			Vector3 location = GameObject.Find("totalAvailCoin").transform.position;
			iTween.MoveTo(CoinAnimation, location, 4f);
			iTween.ScaleTo(CoinAnimation,iTween.Hash("scale",new Vector3(0,0,0),
				"speed",0.7f,
				"easetype","linear"));
			StartCoroutine(addCoin());
		}
		private IEnumerator addCoin(){
			yield return new WaitForSeconds(1f);
			GameController.totalAvailCoin = GameController.totalAvailCoin + userBetCoin;
			CAnimation.Clear();
			CAnimation.Stop();
		}
		/// <summary>
		/// Follows the same path as winneranimation but flies to stopLoserAnimation and never
		/// changes totalAvailCoin. The parameter shadows the userBetCoin field, so the stored win
		/// amount is left as it was.
		/// </summary>
		private void LoserAnimation(int userBetCoin){
			CoinAnimation.SetActive(true);
			CoinAnimation.GetComponent<Text>().text = "" + userBetCoin;
			CoinAnimation.transform.position = ActualPositionAnimationText;
			iTween.ScaleTo(CoinAnimation,iTween.Hash("scale",new Vector3(1,1,1),
				"speed",8f,
				"easetype","linear"));
			StartCoroutine(StopLoserAnimation());
		}
		private IEnumerator StopLoserAnimation(){
			yield return new WaitForSeconds(1f);
			Vector3 location = GameObject.Find("stopLoserAnimation").transform.position;
			iTween.MoveTo(CoinAnimation, location, 3f);
			iTween.ScaleTo(CoinAnimation,iTween.Hash("scale",new Vector3(0,0,0),
				"speed",0.7f,
				"easetype","linear"));
			StartCoroutine(addLoassCoin());
		}
		private IEnumerator addLoassCoin(){
			yield return new WaitForSeconds(1f);
		}
		public TextAsset asset;
		/// <summary>
		/// Reads the user id from PlayerPrefs "id". int.Parse throws if it is missing or not
		/// numeric. The id and coin are posted as form fields to GameController.saveCoin_url.
		/// </summary>
		public void sendCoin(int betcoin){

		int userId= int.Parse(PlayerPrefs.GetString("id"));
		WWWForm form = new WWWForm();
        form.AddField("id", userId);
		form.AddField("coin", betcoin);
		WWW www = new WWW(GameController.saveCoin_url, form);
		StartCoroutine(ServerRequest(www));
		}
		/// <summary>
		/// Waits for the request to finish. A result of "1" counts as saved, and any other result
		/// shows the server's message as a toast. A transport error shows a fixed toast, and a body
		/// that parses to null shows nothing.
		/// </summary>
		IEnumerator ServerRequest(WWW www) {
		yield return www;
		if (www.error == null) {
			string response = www.text;
			print("response "+response);
			JSONNode serverData = JSON.Parse (response);
			if(serverData != null){
				string result=serverData["result"];
				string msg=serverData["message"];
				JSONNode data=serverData["data"];
				print("result is "+result+"msg "+msg+" server data"+(string)data);
				if(result.Equals("1"))
					{
					print("coin saved");
					}
				else
					{
					GameController.showToast(serverData["message"]);
					}
			}
			} else {
				GameController.showToast("your internet connection too weak. check your internet connection and try Again?");
			}
		}
		/// <summary>
		/// Invoke calls clearSecne by its string name after four seconds, so renaming clearSecne
		/// stops this call without any compile error.
		/// </summary>
		public void RestartGame()
		{
			Invoke("clearSecne",4f);
		}
		/// <summary>
		/// Clears the round. It empties the counters and hides the holders, then destroys the
		/// clones under BottomPanel, whose Instantiate names end in "(Clone)". It also destroys
		/// every child of both strips and resets each object tagged Card. Destroy takes effect at
		/// the end of the frame, so each loop walks the full child list.
		/// </summary>
		public void clearSecne(){
			print ("clearSecne working ");
			GameController.myCardList.Clear();
			GameObject baharCounter = GameObject.Find("baharCardCounter");
			baharCounter.GetComponent<Text>().text = "";
			GameObject andarCounter = GameObject.Find("andarCardCounter");
			andarCounter.GetComponent<Text>().text = "";
			RemainingCard1.SetActive(false);
			RemainingCard2.SetActive(false);
			RemainingCard3.SetActive(false);
			GameObject parentStrip = GameObject.Find("BottomPanel");
			foreach(Transform child in parentStrip.transform){
				if(child.gameObject.name.Contains("cardPack(Clone)")){
					Destroy(child.gameObject);
				}
	        }
			foreach(Transform child in baharStrip.transform){
				Destroy(child.gameObject);
			}
			foreach(Transform child in andarStrip.transform){
				Destroy(child.gameObject);
			}
			GameObject[] remainCards = GameObject.FindGameObjectsWithTag("Card");
			foreach (GameObject card in remainCards) {
				if(card)
				{
					card.GetComponent<CardScript>().reset();
				}
			}
			DistributedCardArray.Clear();
		}
		/// <summary>
		/// Subscribes the animation handlers while the panel is active. OnDisable removes them with
		/// new delegate instances, which matches because C# delegate removal compares target and
		/// method.
		/// </summary>
		public void OnEnable(){
			GameController.onWinnerAnimation +=new GameController.WinnerAnimation (winneranimation);
			GameController.onLossAnimation +=new GameController.LossAnimation (LoserAnimation);
			GameController.onResetGameAnimation +=new GameController.ResetGameAnimation (GameResetAnimation);
		}
		public void OnDisable(){
			GameController.onWinnerAnimation -=new GameController.WinnerAnimation (winneranimation);
			GameController.onLossAnimation -=new GameController.LossAnimation (LoserAnimation);
			GameController.onResetGameAnimation -=new GameController.ResetGameAnimation (GameResetAnimation);	
		}
	}
