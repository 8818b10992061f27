using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component whose public methods serve as the low balance warning's button callbacks.
/// </summary>
public class LowBalWarning : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void AddCoin()
    {
    }

    public void Cancel()
    {
    }
}
