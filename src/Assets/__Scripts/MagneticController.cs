using UnityEngine;
using System.Collections;

public class MagneticController : MonoBehaviour {

	private GameObject thePlayer;
	private int IsMagneticOn;
	
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		IsMagneticOn = PlayerController.Instance.getMagneticOn();
	}

	/// <summary>
	/// Only items that enter the trigger while the magnet is on get pulled.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {

		if (IsMagneticOn==1) {
			if(other.gameObject.layer==LayerMask.NameToLayer("gameitem") || other.gameObject.layer==LayerMask.NameToLayer("poweruplayer")) {

				StartCoroutine( magneticEffect(other.gameObject) );

			}
		}
		
	}
	
	IEnumerator magneticEffect(GameObject gameItem) {

		yield return new WaitForSeconds(0.0001f);

		// The step comes from a single frame's deltaTime, taken once. The pull speed stays tied to
		// that frame for the whole coroutine.
		float step = 13.0f * Time.deltaTime; //* Time.deltaTime ---> frame rate

		//change the object's movement is uesless. i want to change position instead
		//because of that, i use moveTowards() to change position directly.

		while(true) {
			
			// Equals(null) becomes true once Unity destroys the item, which ends the pull.
			if (gameItem.Equals(null)) {
				break;
			}
			
			gameItem.rigidbody2D.velocity = Vector2.zero;

			//attracting a coin to player's car
			gameItem.transform.position = Vector3.MoveTowards(
				gameItem.transform.position,thePlayer.transform.position,step);
			
			// A wait this short resumes on the next frame.
			yield return new WaitForSeconds(0.001f);

		}
	}
}
