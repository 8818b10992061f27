/*
 * Shows a new-game panel driven by GameController events. For a private table it displays a wait
 * message. Otherwise UpdateTimer runs every second, showing and decrementing the remaining
 * seconds, then resets the count, hides the panel and cancels itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartNewGame : MonoBehaviour {

    public GameObject msgText;

    /// <summary>
    /// The initializer reads newGameTime once, when the component is created.
    /// </summary>
    public int i = GameController.newGameTime;

	// Use this for initialization
	void Start () {
	   
	}

    public void OnEnable()
    {

        GameController.onNewGameStartPanel += onNewGameStartPanel;
        GameController.onHideGameStartPanel += onHideGameStartPanel;

    }

    public void OnDisable()
    {
        GameController.onNewGameStartPanel -= onNewGameStartPanel;
        GameController.onHideGameStartPanel -= onHideGameStartPanel;
        
    }

    void onHideGameStartPanel()
    {
        this.gameObject.SetActive(false);
    }

    void onNewGameStartPanel()
    {
        if (PlayerPrefs.GetString("TableType").Equals("private"))
        {
            msgText.GetComponent<Text>().text = "Please wait new game initialize?";
        }
        else
        {
            InvokeRepeating("UpdateTimer", 0f, 1f);
        }
    }

    void UpdateTimer()
    {
        print("value is " + i);
        // With newGameTime 5, ticks show 5,4,3,2,1,0, and the seventh tick hides the panel.
        if (i >= 0)
        {
            msgText.GetComponent<Text>().text = "Please wait new game started in " + i;
            i--;
            
        }
        else
        {
            // The reset lets the next showing start from the full time.
            i = GameController.newGameTime;
            this.gameObject.SetActive(false);
            print("value is " + i);
            CancelInvoke("UpdateTimer");
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
