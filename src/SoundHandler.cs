/*
 * Plays game sound effects on the attached AudioSource in answer to static GameController events.
 * It subscribes in OnEnable and unsubscribes in OnDisable, so a disabled object gets no callbacks.
 * Nearly every handler first checks GameController.isSoundOn. One-shot effects switch looping off,
 * while the background track loops. The timer sound runs a coroutine that restarts itself, playing
 * the clock clip once a second until a counter runs out.
 */
using UnityEngine;
using System.Collections;

public class SoundHandler : MonoBehaviour {

	
	public AudioClip LoserSoundClip;
	public AudioClip DistributeSoundClip;
	public AudioClip clockSound;
	public AudioClip stopBettingSound;
	public AudioClip backgroundSound;
	public AudioClip CoinSound;
	public AudioClip WinnerSound;
	AudioSource player;


    /// <summary>
    /// This start value is never used for a countdown, because onTimerSound sets the counter to 10
    /// before each one.
    /// </summary>
    int clockTimeCounter = 8;

    /// <summary>
    /// The source is fetched in Awake so handlers fired before Start already have it; Start fetches
    /// it again.
    /// </summary>
    void Awake()
    {
        player = GetComponent<AudioSource>();
    }

	void Start () {
		player = GetComponent<AudioSource>();
	}



    public void OnEnable()
    {

        GameController.onBetSound += onBetSound;
        GameController.onLossSound += onLossSound;
        GameController.onTimerSound += onTimerSound;
        GameController.onStopSound += onStopSound;
        GameController.onCoinSound += onCoinSound;
        GameController.onSelectCoinSound += onSelectCoinSound;
        GameController.onWinnerSound += onWinnerSound;
        GameController.onBackgroundSound += onBackgroundSound;
    }

    public void OnDisable()
    {

        GameController.onBetSound -= onBetSound;
        GameController.onLossSound -= onLossSound;
        GameController.onTimerSound -= onTimerSound;
        GameController.onStopSound -= onStopSound;
        GameController.onCoinSound -= onCoinSound;
        GameController.onSelectCoinSound -= onSelectCoinSound;
        GameController.onWinnerSound -= onWinnerSound;
        GameController.onBackgroundSound -= onBackgroundSound;

    }


	void onWinnerSound(){
        if (GameController.isSoundOn)
        {
            player.loop = false;
            player.PlayOneShot(WinnerSound, 1);

        }
	}
    void onSelectCoinSound()
    {
        if (GameController.isSoundOn)
        {
            player.loop = false;
            // Selecting a coin reuses the clock clip, at volume scale 2.
            player.PlayOneShot(clockSound, 2);

        }
    }
    void onCoinSound()
    {
        if (GameController.isSoundOn)
        {
            player.loop = false;
            player.PlayOneShot(CoinSound);

        }
    }
	void onBetSound(){
        if (GameController.isSoundOn)
        {
            player.loop = false;
            player.PlayOneShot(DistributeSoundClip);

        }
	}
	
	void onLossSound(){
        if (GameController.isSoundOn)
        {
            player.loop = false;
            // Stop halts whatever the source is playing, such as the looping background, before
            // the loss clip plays at low volume.
            player.Stop();
            player.PlayOneShot(LoserSoundClip, 0.2f);

        }
	}

	void onTimerSound(){
        if (GameController.isSoundOn)
        {
            player.loop = false;
            player.Stop();
            // With 10, each coroutine pass waits one second, plays a tick and decrements, giving
            // ten ticks over about ten seconds before the check fails.
            clockTimeCounter = 10;
            StartCoroutine(PlayerTimer());

        }
	}

    IEnumerator PlayerTimer()
    {
        yield return new WaitForSeconds(1);
        // Turning sound off mid-countdown ends the chain at the next tick, because no further
        // coroutine is started.
        if (GameController.isSoundOn && clockTimeCounter > 0)
        {
            player.loop = false;
            clockTimeCounter--;
            player.Stop();
            player.PlayOneShot(clockSound, 5f);

            StartCoroutine(PlayerTimer());
        }

    }

	void onStopSound(){
        // Unlike the other handlers, this one ignores isSoundOn, so it stops playback even when
        // sound is off.
        if (player.isPlaying)
        {
            player.loop = false;
            player.Stop();
        }
	}

	void onBackgroundSound(){
        if (GameController.isSoundOn)
        {
            player.clip = backgroundSound;
            player.loop = true;
            player.Play();
        }
	}

	void onStopBackgroundSound(){
		player.Stop();
	}

	// Update is called once per frame
	void Update () {
	}
}
