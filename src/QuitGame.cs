using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void YesButton()
	{
		print ("YesButton working");
		// Application.Quit has no effect in the editor; only a built player exits.
		Application.Quit ();
	}
	public void NoButton()
	{
		SceneManager.LoadScene ("HomeScene");
		print ("no button working");
	}
}
