/*
 * Moves and tilts the Player-tagged object rightward. moveRight and stopRight only set or clear an
 * action string. FixedUpdate polls that string each physics step to set the x velocity and tilt
 * the sprite. After release, rotateBackFlag keeps the sprite easing back to -90 degrees.
 */
using UnityEngine;
using System.Collections;

public class RightMovement : MonoBehaviour
{
	
	private GameObject thePlayer;
	private float rotatorZ = -90.0f;
	private int rotateBackFlag;
	

	private string action = string.Empty;
	private static RightMovement myInstance;
	
	public static RightMovement Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(RightMovement)) as RightMovement;
			}
			return myInstance;
		}
	}
	
	void Start ()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Update ()
	{
	}
	
	public void moveRight ()
	{
		action = "moveRight";
	}
	
	public void stopRight ()
	{
		action = string.Empty;
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}
	
	void FixedUpdate ()
	{
		if (action == "moveRight") {
			thePlayer.rigidbody2D.velocity = new Vector2 (5, thePlayer.rigidbody2D.velocity.y);
			StartCoroutine (playerRotateRight ());
			if (thePlayer.transform.position.x > 4.7) {
				thePlayer.rigidbody2D.velocity = Vector3.zero;
			}
			rotateBackFlag = 1;
		} else if (rotateBackFlag == 1) {
			StartCoroutine (playerRotateBack ());
			// The snap to exactly -90 in playerRotateBack is what lets this exact float comparison
			// succeed.
			if (rotatorZ == -90.0f) {
				rotateBackFlag = 0;
			}
		}
	}
	
	IEnumerator playerRotateRight ()
	{
		// This runs before the first yield, so each call tilts once immediately. After 51 steps
		// the angle drops below -100.1, and from then on it holds at -100.2.
		rotatorZ -= 0.2f;
		
		if (rotatorZ < -100.1f) {
			rotatorZ = -100.2f;
		}

		thePlayer.transform.rotation = Quaternion.Euler(0, 0, rotatorZ);
		
		yield return new WaitForSeconds(0.003f);
	}
	
	IEnumerator playerRotateBack ()
	{
		rotatorZ += 0.4f;
		
		if (rotatorZ > -91.0f) {
			rotatorZ = -90.0f;
		}

		thePlayer.transform.rotation = Quaternion.Euler(0, 0, rotatorZ);
		
		yield return new WaitForSeconds(0.000003f);
	}
	
}
