using UnityEngine;

public class updateApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void yesAction()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.Timepass");
    }

    public void noAction()
    {
        // Declining the update quits. Application.Quit has no effect in the Editor.
        Application.Quit();
    }
}
