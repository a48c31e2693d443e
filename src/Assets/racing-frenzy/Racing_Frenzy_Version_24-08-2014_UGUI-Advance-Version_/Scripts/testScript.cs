using UnityEngine;

/// <summary>
/// Logs each lifecycle call; Update logs once per frame.
/// </summary>
public class testScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		Debug.Log ("Awake called.");

	}
	
	void Start () {

		Debug.Log ("Start called.");
	}

	// Update is called once per frame
	void Update () {
		
		Debug.Log ("Update called.");
	}
}
