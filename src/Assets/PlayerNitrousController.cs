/*
 * Gives the player a timed nitrous boost: startNitrous sets action to "startNitrous", so
 * FixedUpdate pushes the player's rigidbody each physics step, and after 2 seconds a coroutine
 * switches action to "stopNitrous". From then FixedUpdate holds the player's vertical speed at -1
 * until the player drops below y -4.
 */
using UnityEngine;
using System.Collections;

public class PlayerNitrousController : MonoBehaviour {
	
	private GameObject thePlayer;
	
	private GameObject trailRenderer;
	
	private static PlayerNitrousController myInstance;
	private string action = string.Empty;
	
	private int setToZero = 0;
	
	public static PlayerNitrousController Instance{
		get {
			if( myInstance == null ){
				myInstance = FindObjectOfType( typeof( PlayerNitrousController ) ) as PlayerNitrousController;
			}
			return myInstance;
		}
	} // Instance()	
	
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {	
		
	}
	
	public void startNitrous(){
		action = "startNitrous";
		StartCoroutine(pauseXSecounds(2f));
	}
	
	void FixedUpdate () {
		if(action == "startNitrous"){
			thePlayer.rigidbody2D.AddForce(new Vector2(thePlayer.rigidbody2D.velocity.x, 4));
		}
		if(action == "stopNitrous"){
			thePlayer.rigidbody2D.velocity = new Vector2(thePlayer.rigidbody2D.velocity.x, -1);
			setToZero = 1;
		}
		
		if(setToZero == 1){
			if(thePlayer.transform.position.y < -4){
				// This stops the rigidbody2D of the object carrying this script, then clears
				// action so FixedUpdate does nothing until the next startNitrous.
				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = 0;
				rigidbody2D.Sleep();
				setToZero = 0;
				action = string.Empty;
			}
		}
	}
	
	private IEnumerator pauseXSecounds(float secounds){
		yield return new WaitForSeconds(secounds);
		action = "stopNitrous";
	}
}
