using UnityEngine;

public class test_example : MonoBehaviour {
	

	public float moveSpeed = 5.0f;
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame

	void Update () {

		// Needs an object tagged Player. It is looked up every frame and moved up at moveSpeed
		// units per second.
		GameObject myPlayer = GameObject.FindGameObjectWithTag("Player");
		myPlayer.transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
		
	}
}
