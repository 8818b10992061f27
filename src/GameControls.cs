/*
 * Runs the card-dealing table. Offline, it shuffles a 52-card deck and deals it on a one-second
 * countdown. Online, it mirrors the deal, timer and betting messages it receives through
 * GameController. Start sets up the UI, then either schedules StartNewGame for any table type
 * other than private, or only shows the start panel. StartGame shuffles, starts UpdateTimer and
 * deals the first card; sendCard, Invoke3Card and ResetGame then move the shared counter through
 * the deck and loop back to StartGame. isPanelDown and the PanelMoveUp/PanelMoveDown coroutines
 * track the sliding bet panel, and OnEnable/OnDisable pair the GameController event subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssemblyCSharp;
using SimpleJSON;

public class GameControls : MonoBehaviour {
        
	/// <summary>
	/// Deck of card ids 0–51 stored as boxed ints. StartGame refills and shuffles it, and every
	/// deal reads the entry at counter, turning it back into an int with int.Parse(ToString()).
	/// </summary>
	System.Collections.ArrayList totalCard = new System.Collections.ArrayList();
	public Text totalCoin;
	public Text timer;
	private GameObject panel;

	public bool refundCheak = true;
	public bool isPanelDown = true;
	public bool isSoundOn = true;
	/// <summary>
	/// Countdown that UpdateTimer lowers once a second. It runs below zero, down to -10, and
	/// resetOffLineGame and ResetGame reload it from GameController.timer.
	/// </summary>
	private float secondsCount = GameController.timer;
	public int remainingTime = 5;
	public float speed = 1f;
	public int lastCard = 1;
	public GameObject quitPanel;
	public Button ShowCard;
	public Button States;
	public Image ShowCardImg;
	public Image StatesImg;
	public GameObject Bet10;
	public GameObject Bet50;
	public GameObject Bet100;
	public GameObject Bet200;
	public GameObject Bet500;
	public GameObject Bet1000;
	GameObject refundPanel;
	public bool CheakRefundPanel =false;
	GameObject SoundBtn;
	public GameObject ApplyBetBtn;
	bool isCardSection = false;
	private BottomPanel distribution;
	bool TimerStatus = false;
	public bool cheakState = false;
	public bool cheakShowCard = false;

	public GameObject StartNewGamePanel;
	public GameObject SelectedButton ;
	public Text NewGameText;
	public bool isRemainingTime = false;
	public float downScale = 0.3f;
	public GameObject refundBtn;
	public GameObject cancelCoin;
	public Text CancelText;
	GameObject[] crossImg;
	/// <summary>
	/// Index of the next card to deal. Its parity also picks the side and its value feeds the
	/// counter labels. StartGame deals index 0, sendCard goes up to 48, Invoke3Card handles 49–51,
	/// and ResetGame sets it back to 0.
	/// </summary>
	int counter = 0;
	GameObject startMarker;
	GameObject endMarker;
	private GameObject AndarCounter;
	private GameObject BaharCounter;
	public GameObject TimerHolder;
	public int totalAndarBaharCard;
	static  Dictionary<string, int> av;
	public GameObject startNewgamePanel;


    void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		ApplyBetBtn.SetActive(false);
		TimerHolder = GameObject.Find ("Timer");
		TimerHolder.SetActive (false);
		cancelCoin.SetActive (false);
		// GameObject.Find returns only active objects, so each of these lookups has to run before
		// the object is deactivated just below.
		refundPanel = GameObject.Find("refundCoinPopup");
		AndarCounter = GameObject.Find("andarCardCounter");
		BaharCounter = GameObject.Find("baharCardCounter");
		refundPanel.SetActive (false);
		refundBtn.SetActive (false);
		StartNewGamePanel.SetActive(false);
		quitPanel.SetActive(false);
		isCardSection = true;
		SoundBtn = GameObject.Find("SoundButton");

		totalCoin.text = "" + GameController.totalAvailCoin;
		Application.runInBackground = true;
		distribution = GameObject.Find ("BottomPanel").GetComponent<BottomPanel> ();
		startMarker= GameObject.Find ("start");
		endMarker= GameObject.Find ("end");
		// Each Card-tagged object gets the sprite cards/<i>, where i counts up in the order
		// FindGameObjectsWithTag returns the objects.
		GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
		int i = 0;
		foreach (GameObject card in cards) {
			card.GetComponent<Image>().sprite= Resources.Load<Sprite>("cards/"+i);
			i++;
		}
		TimerStatus = true;
		panel = GameObject.Find ("Panel");
		cheakShowCard = true;

		TimerHolder.SetActive (true);
		// A table type other than "private" starts the offline loop after 0.1 s. A private table
		// only shows the start panel and waits for server messages.
		String TableType = PlayerPrefs.GetString("TableType");
		if(!TableType.Equals("private")){
			Invoke("StartNewGame",0.1f);
		}else{
			startNewgamePanel.SetActive(true);
			GameController.showNewGameStartPanel ();
		}



	}
	/// <summary>
	/// Shows the new-game panel and schedules StartGame after GameController.newGameTime seconds.
	/// </summary>
	private void StartNewGame() {
		startNewgamePanel.SetActive(true);
		GameController.showNewGameStartPanel ();
		Invoke("StartGame",GameController.newGameTime);
	}
	private void StartGame(){
		totalCard.Clear ();
		startNewgamePanel.SetActive(false);
		for (int i = 0; i <= 51; i++) {
			totalCard.Add (i);                //add 52 Card to arraylist
		}
		// Fisher–Yates shuffle. Random.Range(int, int) excludes its upper bound, so position i
		// swaps with a random position from i to the end. For example, i = 50 swaps with 50 or 51,
		// and i = 51 swaps with itself.
		for (int i =0; i < totalCard.Count; i++) {
			object temp = totalCard [i];       // shuffling cards and the increment i  by 1
			int randomIndex = UnityEngine.Random.Range(i, totalCard.Count);
			totalCard [i] = totalCard [randomIndex];
			totalCard [randomIndex] = temp;
		}
		// The repeat starts at once, and its first tick lowers secondsCount before showing it.
		// ResetGame reloads secondsCount before this line runs again.
		InvokeRepeating("UpdateTimer", 0f, 1F);
		// The first card (counter 0) goes to Bahar and its label shows 1. counter then becomes 1,
		// so the next sendCard deals to Andar.
		distribution.sendCardBahar(int.Parse(totalCard[counter].ToString()),counter);
		StartCoroutine(EnableBetButton());
		BaharCounter.GetComponent<Text>().text=""+(counter+1);
		counter+=1;
	}
	/// <summary>
	/// Shows the bet button one second after it is started. Both StartGame and the backup Andar
	/// message use it.
	/// </summary>
	IEnumerator EnableBetButton(){
		yield return new WaitForSeconds (1.0f);
		ApplyBetBtn.SetActive(true);
	}

	void Update()
	{
		// Escape first closes an open history view. Only when there is none does it open the quit
		// panel and mute sound. A private table then calls appwarp.Disconnect; a public table
		// cancels every pending Invoke on this component, which stops the countdown and the deal
		// timers.
		if (Input.GetKeyDown(KeyCode.Escape))
		{

			GameObject history = GameObject.FindGameObjectWithTag ("history");
			if(history){
				Destroy(history);
			}else{
				quitPanel.SetActive(true);
				GameController.isSoundOn=false;
				GameController.showQuitGamePanel();
				String TableType=PlayerPrefs.GetString("TableType");
				if(TableType.Equals("private")){
					appwarp.Disconnect();
				}else if(TableType.Equals("public")){
					CancelInvoke(); // cancel swipe if the card distribution is going on
				}

			}

		}
		if(TimerStatus){
			
		}else{
			TimerStatus=true;
			secondsCount = GameController.timer;
		}
		// The coin and cancel-bet labels are rewritten every frame from GameController, so other
		// code only needs to change those statics.
		totalCoin.text = "" + GameController.totalAvailCoin;
		CancelText.text = ""+GameController.cancelBetCoin;
	}

	/// <summary>
	/// Locks betting. It hides cancelCoin when refund mode is on (refundCheak false), leaves refund
	/// mode and clears the pending cancelBetCoin. It also restores the refund sprite and closes the
	/// refund popup once onRefundCardCoin has ever run.
	/// </summary>
	public void StopControls()
	{
		ApplyBetBtn.GetComponent <Button>().enabled=false;
		if(refundCheak){
		}else{
			cancelCoin.SetActive(false);
		}
		
		HideButtons ();
		refundCheak = true;
		GameController.cancelBetCoin = 0;
		refundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite>("images/redund-button");
		GameController.ShowNoAction();
		if(CheakRefundPanel){
			refundPanel.SetActive (false);
		}
	}
	/// <summary>
	/// With GameController.timer = 30, the first tick shows 29:00. At 11 the timer sound plays, at
	/// 10 the controls lock, and from 5 to 1 the panel is forced down. At 0 and at -5 a card is
	/// dealt, and at -10 the countdown reloads. So each cycle deals two cards. The == checks hit
	/// exactly only when GameController.timer is a whole number.
	/// </summary>
	public void UpdateTimer()
	{
		
		secondsCount--;
		// Negative values keep counting but are not shown, so the label stays at 0:00 during the
		// deal phase.
		if (secondsCount >= 0) {
			timer.text = secondsCount +":00";
		}

			if (secondsCount == 11f) {                                 //if the count is 11 sec  then music will start KeepingTime
				GameController.playTimerSound();

			}
			if (secondsCount == 10f) {                                 //if the count is 10 sec  then  stop controls and hide the controls
				StopControls();
				HideButtons();
			}
			if (secondsCount <= 5f && secondsCount >= 1f) {     //if the count is 1 to 5 sec  

				Cheak5sec();
			}
			if (secondsCount == 0f) {                                 //if the count is 0 then  send the Card
				sendCard();

			}
			if (secondsCount == -5f) {                                 //if the count is -5 sec  then also send the Card
				sendCard();

			}
			// resetOffLineGame reloads secondsCount, so the next tick counts down from the top
			// again. counter is not reset, so dealing carries on from the same card.
			if (secondsCount <= -10f) {                               //if the count is -10 sec then  game will reset
				resetOffLineGame();
			}
		

	}

	/// <summary>
	/// Runs on each of the last five seconds. It hides the controls and, if the panel is up, slides
	/// it down to endMarker; PanelMoveDown sets isPanelDown and re-enables the button one second
	/// later.
	/// </summary>
	public void Cheak5sec(){
		HideButtons ();
		if (isPanelDown) {
			
		} else {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			iTween.MoveTo (panel, new Vector3 (panel.transform.position.x, endMarker.transform.position.y, panel.transform.position.z), 1);
			StartCoroutine(PanelMoveDown());
		}

	}


	/***---cards distribution section---:***/
	void sendCard(){
		// Nothing is dealt once counter passes 48. Indices 49–51 are left for Invoke3Card. The
		// sound below still plays on calls that deal nothing.
		if(counter >= totalCard.Count || counter > 48){
		}else{
			// Even indices go to Bahar and odd ones to Andar. The side's label shows counter+1, so
			// counter 7 deals to Andar and shows 8.
			if (counter % 2 == 0) {
				BaharCounter.GetComponent<Text>().text=""+(counter+1);
				distribution.sendCardBahar (int.Parse (totalCard [counter].ToString ()),counter);
			} else {
				AndarCounter.GetComponent<Text>().text=""+(counter+1);
				distribution.sendCardAndar (int.Parse (totalCard [counter].ToString ()),counter);
			}
			// Dealing index 48 ends the countdown: secondsCount is zeroed, UpdateTimer is
			// cancelled, and after 5 s Invoke3Card deals the last three cards, one every 5 s.
			if(counter == 48){
				
				secondsCount =0f;
				CancelInvoke("UpdateTimer");
				StartCoroutine(InvokeLastCards());
			}
			counter +=1;
		}
		GameController.playBetSound();
	}

	IEnumerator InvokeLastCards() {
		yield return new WaitForSeconds (5.0f);
		InvokeRepeating ("Invoke3Card", 0f, 5f);
	}

	/***--- secs after last   cards appears---:***/
	public void Invoke3Card()
	{
		// Each call deals one of indices 49, 50 and 51 through LastCard1, LastCard2 and LastCard3.
		// After index 51 it cancels its own repeat and schedules ResetGame, leaving counter at 51
		// until ResetGame clears it.
		GameController.playBetSound();

		if (counter == 49) {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			print("50th card");
			distribution.LastCard1 (int.Parse(totalCard[counter].ToString()));
			counter += 1;
		} else if (counter == 50) {
			print("51th card");
			distribution.LastCard2 (int.Parse(totalCard[counter].ToString()));
			counter += 1;
		} else if (counter == 51) {
			print("52th card");
			distribution.LastCard3 (int.Parse(totalCard[counter].ToString()));
			CancelInvoke ("Invoke3Card");
			StartCoroutine (ResetGame ());
		
		}
	
	}

	/// <summary>
	/// Five seconds after the last card, it clears the table and resets counter, the panel flag and
	/// the countdown. StartGame runs 7 s later and restarts the UpdateTimer repeat that sendCard
	/// cancelled.
	/// </summary>
	IEnumerator ResetGame() {
		yield return new WaitForSeconds (5.0f);
		distribution.RestartGame ();
		GameController.showResetGameAnimation ();
		counter = 0;
		isPanelDown=true;
		secondsCount = GameController.timer;
		Invoke ("StartGame", 7f);
		EnableButtons ();
		BaharCounter.GetComponent<Text>().text = "";
		AndarCounter.GetComponent<Text>().text = "";
		ApplyBetBtn.GetComponent <Button>().enabled=true;
		startNewgamePanel.SetActive(true);
		GameController.showNewGameStartPanel ();
	}

	/// <summary>
	/// Reloads the countdown and shows it as a whole number, for example 30:00. It re-enables the
	/// controls and, if the panel is down, slides it up to startMarker; isPanelDown turns false one
	/// second later in PanelMoveUp.
	/// </summary>
	void resetOffLineGame(){
		secondsCount = GameController.timer;
		timer.text = (int)secondsCount +":00";

		EnableButtons ();
		if (isPanelDown) {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			iTween.MoveTo (panel, new Vector3 (panel.transform.position.x, startMarker.transform.position.y, panel.transform.position.z), 1);
			StartCoroutine(PanelMoveUp());
		} 
	}

	/// <summary>
	/// Online version of the reset, used on BETTING_START. The server's TIME messages drive the
	/// timer, so it is not touched here.
	/// </summary>
	void resetOnlineGame(){

		EnableButtons ();
		if (isPanelDown) {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			iTween.MoveTo (panel, new Vector3 (panel.transform.position.x, startMarker.transform.position.y, panel.transform.position.z), 1);
			StartCoroutine(PanelMoveUp());
		} 

	}

	public void ShowRemainingTime(){

	}

	/// <summary>
	/// Turns off the Button components of the refund, card and coin buttons, so those objects stay
	/// visible but ignore clicks, and hides the bet button. EnableButtons reverses each of these.
	/// </summary>
	public void HideButtons(){     //disable the  comtrols so user can not be able to  play more


		refundBtn.GetComponent <Button>().enabled=false;

		ApplyBetBtn.SetActive(false);
		GameObject[] cards = GameObject.FindGameObjectsWithTag ("Card");
		foreach (GameObject card in cards) {
			card.GetComponent <Button>().enabled=false;
		}
		GameObject[] coinButtons = GameObject.FindGameObjectsWithTag ("coinButton");
		foreach (GameObject coinButton in coinButtons) {
			coinButton.GetComponent<Button>().enabled=false;
		}

	}

	public void EnableButtons(){     //enable the buttons and controls

		ApplyBetBtn.SetActive(true);
		refundBtn.GetComponent <Button>().enabled=true;

		GameObject[] coinButtons = GameObject.FindGameObjectsWithTag ("coinButton");
		foreach (GameObject coinButton in coinButtons) {
			coinButton.GetComponent<Button>().enabled=true;
		}
		GameObject[] cards = GameObject.FindGameObjectsWithTag ("Card");
		foreach (GameObject card in cards) {
			card.GetComponent <Button>().enabled=true;
		}
	}

	/// <summary>
	/// Toggles GameController.isSoundOn and swaps the button sprite. Only switching off calls
	/// stopPlayingSound.
	/// </summary>
	public void SoundButton(){
		if (GameController.isSoundOn) {
			GameController.isSoundOn = false;
			GameController.stopPlayingSound ();
			SoundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/sound_off");
		} else {
			GameController.isSoundOn = true;
			SoundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/sound_on");
		}
	}


	/// <summary>
	/// The bet button toggles the panel. When it is down, the panel slides up and PanelMoveUp swaps
	/// in the show-cards sprite; when it is up, the panel slides down and PanelMoveDown restores
	/// the bet sprite. The button stays disabled for the one-second iTween move.
	/// </summary>
	public void ApplyBet(){
		if (isPanelDown) {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			iTween.MoveTo (panel, new Vector3 (panel.transform.position.x, startMarker.transform.position.y, panel.transform.position.z), 1);
			StartCoroutine(PanelMoveUp());
		} else {
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			iTween.MoveTo (panel, new Vector3 (panel.transform.position.x, endMarker.transform.position.y, panel.transform.position.z), 1);
			StartCoroutine(PanelMoveDown());
		}

	}
	/// <summary>
	/// The one-second wait matches the iTween move time before the panel state flips and the button
	/// is enabled again.
	/// </summary>
	IEnumerator PanelMoveUp() {   
		yield return new WaitForSeconds(1.0f);   
		isPanelDown=false;
		ApplyBetBtn.GetComponent<Image>().sprite= Resources.Load<Sprite>("images/showcards_btn");
		ApplyBetBtn.GetComponent <Button>().enabled=true;
	}
	IEnumerator PanelMoveDown() {
		yield return new WaitForSeconds(1.0f);
		isPanelDown=true; 
		ApplyBetBtn.GetComponent<Image>().sprite= Resources.Load<Sprite>("images/bet");
		ApplyBetBtn.GetComponent <Button>().enabled=true;
	}


	/***  Mark/Unmark  only one Coin at a time***/
	public void BetCoin10(){
		// Each BetCoin handler sets GameController.Coin to its stake and enlarges its coin. The
		// order of the two steps differs between handlers, but neither step reads what the other
		// writes.
		GameController.PlaySelectCoinSound ();
		mark (Bet10);
		GameController.Coin=GameController.bet10;
	}
	public void BetCoin50(){
		GameController.PlaySelectCoinSound ();
		GameController.Coin=GameController.bet50;
		mark (Bet50);
	}
	public void BetCoin100(){
		GameController.PlaySelectCoinSound ();
		GameController.Coin=GameController.bet100;
		mark (Bet100);
	}
	public void BetCoin200(){
		GameController.PlaySelectCoinSound ();
		GameController.Coin=GameController.bet200;
		mark (Bet200);
	}
	public void BetCoin500(){
		GameController.PlaySelectCoinSound ();
		GameController.Coin=GameController.bet500;
		mark (Bet500);
	}
	public	void BetCoin1000(){
		GameController.PlaySelectCoinSound ();
		GameController.Coin=GameController.bet1000;
		mark (Bet1000);
	}

	/// <summary>
	/// Scaling adds to the current scale: the previous coin shrinks by 0.3 on each axis and the new
	/// one grows by 0.3, so a base scale of 1 becomes 1.3. Choosing the same coin again shrinks it
	/// and grows it back, so it stays at 1.3.
	/// </summary>
	public void mark (GameObject coin){
		unmark (SelectedButton);
		coin.transform.localScale +=new Vector3(0.3f, 0.3f, 0.3f);
		SelectedButton = coin;
	}
	public void unmark(GameObject coin){
		// SelectedButton is null until the first coin is chosen, unless it is set in the
		// Inspector.
		if (coin == null) {
			return;

		}
		coin.transform.localScale +=new Vector3(-0.3f, -0.3f, -0.3f);
	}
	/***history***/
	public void StateButtonAction(){
		// Replaces any open history view with a fresh GameHistory prefab, parented under this
		// object at unit scale. Destroy takes effect at the end of the frame, so both exist until
		// then.
		GameObject history = GameObject.FindGameObjectWithTag ("history");
		if(history){
			Destroy(history);
		}
		GameObject obj = Instantiate(Resources.Load("GameHistory")) as GameObject;
		if(obj){
			obj.transform.SetParent(this.transform);
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
	private void OnEnable(){
		// Each handler added here is removed in OnDisable. Removing a newly built delegate works
		// because C# delegate equality compares the target and the method.
		GameController.onRefundCoin+= new GameController.RefundCoin (onRefundCoin);
		GameController.onShowPopup+= new GameController.ShowPopup (onShowRefundPopup);
		GameController.onYesAction+= new GameController.yesAction (YesCloseIcon);
		GameController.onNoAction+= new GameController.NoAction (NoCloseIcon);
		GameController.onRecivedMassage+= new GameController.RecivedMassage (onRecivedMassage);
		GameController.onErrorMsg+= new GameController.ErrorMsg (onErrorMsg);
	}
	private void OnDisable(){
		GameController.onRefundCoin-= new GameController.RefundCoin (onRefundCoin);
		GameController.onShowPopup-= new GameController.ShowPopup (onShowRefundPopup);
		GameController.onYesAction-= new GameController.yesAction (YesCloseIcon);
		GameController.onNoAction-= new GameController.NoAction (NoCloseIcon);
		GameController.onRecivedMassage-= new GameController.RecivedMassage (onRecivedMassage);
		GameController.onErrorMsg-= new GameController.ErrorMsg (onErrorMsg);
	}

	private void onErrorMsg(){
		// Any error message from GameController sends the player back to HomeScene.
		SceneManager.LoadSceneAsync ("HomeScene");
	}
	void YesCloseIcon(){
		// The yes and no answers have the same effect: the pending cancel amount is cleared and
		// the cancel coin is hidden.
		GameController.cancelBetCoin = 0;
		cancelCoin.SetActive (false);
	}
	void NoCloseIcon(){
		cancelCoin.SetActive (false);
		GameController.cancelBetCoin = 0;
	}
	void onRefundCoin(){
		
		// Shows the refund button when GameController raises onRefundCoin.
		refundBtn.SetActive (true);
	}
	public void onRefundCardCoin() {  //refund bet on  specific card
		// refundCheak toggles refund mode. Pressing while it is true turns refund mode on: it
		// calls showRefundCoin, shows the done sprite and shows cancelCoin. Pressing again turns
		// it off, reopens refundPanel and restores the refund sprite. CheakRefundPanel lets
		// StopControls close the popup later.
		CheakRefundPanel = true;
		if (refundCheak) {
			refundCheak=false;
			GameController.showRefundCoin();
			refundPanel.SetActive (false);
			refundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/done_button");
			cancelCoin.SetActive (true);
		} else {
			refundCheak = true;
			refundPanel.SetActive (true);
			refundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/redund-button");
			cancelCoin.SetActive (false);
		}
	}

	void onShowRefundPopup(string card,string coin){
		// Fills the confirmation popup with the coin amount and stores the card name on it.
		refundPanel.GetComponent<RefundCoinPopup>().msgText.text="Do you want to remove "+ coin +" coin?";
		refundPanel.GetComponent<RefundCoinPopup>().cardname=card;
		refundPanel.SetActive (true);
	}
	
	void onRecivedMassage(string sender, string msg) {
		// Parses each message with SimpleJSON and dispatches on its TAG field. A tag that matches
		// no case has no effect.
		var N = JSON.Parse(msg);
		switch ((string)N[Tags.TAG]) {
			// A new deal clears both counters and the scene, resets lastCard and enables the
			// controls.
			case Tags.START_DEAL:
			BaharCounter.GetComponent<Text>().text = "";
			AndarCounter.GetComponent<Text>().text = "";
			lastCard=1;
			TimerHolder.SetActive(true);
			distribution.clearSecne();
			EnableButtons();
			break;
			case Tags.BETTING_START:
			// Betting start and stop are acted on only while GameController.ActivateGame is true;
			// in this class only EnableOnlineGame sets it.
			if(GameController.ActivateGame){
			resetOnlineGame();
			}
			break;

			case Tags.BETTING_STOP:
			if(GameController.ActivateGame){
				StopControls ();
				HideButtons ();
			}
			break;
		case Tags.BAHAR_CARD:                                                    /***--After refreshing(Destroying)   Cards, Player gets new Backup Cards From server---***/
			// The server INDEX is zero-based. The label shows INDEX+1 and the card goes to
			// position INDEX, so INDEX 4 shows 5.
			int countB = int.Parse(N[Tags.INDEX])+1;
		    BaharCounter.GetComponent<Text>().text = ""+countB;
			distribution.sendCardBahar (int.Parse(N[Tags.VALUE]),countB-1);
			GameController.playBetSound();
			break;
		case Tags.ANDAR_CARD:
			int countA = int.Parse(N[Tags.INDEX])+1;
		    AndarCounter.GetComponent<Text>().text = ""+countA;
			distribution.sendCardAndar (int.Parse(N[Tags.VALUE]),countA-1);
			GameController.playBetSound();
			break;
		case Tags.TIME:                                                         /***--Same as UpdateTimer()(of OffLine game--) refresh timer according to server
		                                                                      (Last 5 seconds Game section , last 10secs  empty game window)---***/
			timer.text =N[Tags.VALUE]+":00";
			int time = int.Parse(N[Tags.VALUE]);                                 /***--Setting of TiMeR by server response--***/
			if( time == 11){
				GameController.playTimerSound();
			}
			if( time <= 5 && time >=1){
				Cheak5sec();
			}
			// UpdateTimer locks the controls only at exactly 10, but here every value of 10 or
			// less repeats StopControls and HideButtons, running after Cheak5sec for values from 5
			// to 1.
			if( time <= 10){
				StopControls();
				HideButtons();
			}
			break;
		case Tags.BACKUP_ANDAR_CARD:                                        /***--Player Gets Backup Cards Again For Already placed Bets from server--***/  
			GameController.showHideGameStartPanel();
			StartCoroutine(EnableOnlineGame());
			StartCoroutine(EnableBetButton());
			
			// Only the player whose PLAYER value matches the stored mobile number rebuilds the
			// cards. For anyone else, this case only hides the start panel and starts the timers.
			String PLAYER = N[Tags.PLAYER];   
			print("PLAYER NAME IS "+  PLAYER);
			if(PLAYER.Equals(PlayerPrefs.GetString("mobile"))){
				// VALUE maps each card index, as a string key, to a card id. The keys are sorted
				// into ascending numbers, so keys "5", "1", "3" re-deal positions 1, 3 and 5 in
				// that order.
				var andarCards= (SimpleJSON.JSONClass)N[Tags.VALUE];
				int[] sortedArray = new int[andarCards.Count];
				int keyIndex = 0;
				foreach (KeyValuePair<string, JSONNode> pair in andarCards){
					sortedArray[keyIndex++]=int.Parse(pair.Key);
				}
				for(int sortIndex=1;sortIndex<sortedArray.Length;sortIndex++){   //insertion sort of the card indexes
					int toSort=sortedArray[sortIndex];
					int j=sortIndex-1;
					for(;j>=0 && sortedArray[j]>toSort;j--){
						sortedArray[j+1]=sortedArray[j];
					}
					sortedArray[j+1]=toSort;
				}
				for(int i=0;i<sortedArray.Length;i++){
					distribution.sendCardAndar (int.Parse(andarCards [sortedArray[i].ToString()]),sortedArray[i]);
				}
				// Holds twice the Andar count, so 4 cards give 8. The Bahar backup message reads
				// it to show 9, so its label is right only if this message came first.
				totalAndarBaharCard=andarCards.Count*2;
				AndarCounter.GetComponent<Text>().text=""+totalAndarBaharCard;
			}
			break;
			// Same rebuild for the Bahar side, except that it does not restart the bet-button
			// timer.
			case Tags.BACKUP_BAHAR_CARD:
			GameController.showHideGameStartPanel();
			StartCoroutine(EnableOnlineGame());
			String PLAYER1 = N[Tags.PLAYER];  
			print("PLAYER NAME IS "+  PLAYER1);
			if(PLAYER1.Equals(PlayerPrefs.GetString("mobile"))){
				var baharCards= (SimpleJSON.JSONClass)N[Tags.VALUE];
				int[] sortedArray1 = new int[baharCards.Count];
				int keyIndex1= 0;
				foreach (KeyValuePair<string, JSONNode> pair in baharCards){
					sortedArray1[keyIndex1++]=int.Parse(pair.Key);
				}
				for(int sortIndex=1;sortIndex<sortedArray1.Length;sortIndex++){   //insertion sort of the card indexes
					int toSort=sortedArray1[sortIndex];
					int j=sortIndex-1;
					for(;j>=0 && sortedArray1[j]>toSort;j--){
						sortedArray1[j+1]=sortedArray1[j];
					}
					sortedArray1[j+1]=toSort;
				}
				for(int i=0;i<sortedArray1.Length;i++){
						print("sort "+sortedArray1[i]+"  : "+(string)baharCards [sortedArray1[i].ToString()]);
					distribution.sendCardBahar (int.Parse(baharCards [sortedArray1[i].ToString()]),sortedArray1[i]);
				}
				BaharCounter.GetComponent<Text>().text=""+(totalAndarBaharCard+1);
			}
			break;

		// Each last-card message disables the bet button and marks the panel as down without
		// moving it. Only the third also schedules the reset animation 5 s later.
		case Tags.LAST_CARD1:
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			distribution.LastCard1 (int.Parse(N[Tags.VALUE]));
			GameController.playBetSound();
			isPanelDown=true;
			break;
		case Tags.LAST_CARD2:
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			distribution.LastCard2 (int.Parse(N[Tags.VALUE]));
			GameController.playBetSound();
			isPanelDown=true;
			break;
		case Tags.LAST_CARD3:
			ApplyBetBtn.GetComponent <Button>().enabled=false;
			distribution.LastCard3 (int.Parse(N[Tags.VALUE]));
			GameController.playBetSound();
			isPanelDown=true;
			StartCoroutine(ShowResetGameAnimation());
			break;
		}
	}
	IEnumerator ShowResetGameAnimation(){
		yield return new WaitForSeconds (5.0f);
		GameController.showResetGameAnimation ();
	}

	 /// <summary>
	 /// Waits three seconds after a backup-card message before the betting start and stop messages
	 /// take effect.
	 /// </summary>
	 IEnumerator EnableOnlineGame() {
		yield return new WaitForSeconds (3.0f);
		GameController.ActivateGame=true;
	}

}
