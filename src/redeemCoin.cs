using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Redeem-coins dialog with yes and no handlers and a coin display reference.
/// </summary>
public class redeemCoin : MonoBehaviour {

    public GameObject UserCoin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void yesAction()
    {
    }

    public void noAction()
    {

    }
}
