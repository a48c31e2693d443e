using UnityEngine;

/// <summary>
/// Only holds a candy prefab reference; it has no behaviour of its own.
/// </summary>
public class CandyController : MonoBehaviour {

	public GameObject candy;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

}
