/*
 * Drives the object tagged "Player" left while moveLeft is active and tilts it as it goes.
 * FixedUpdate reads the action string that moveLeft and stopLeft set. It shares one rotation angle
 * between the tilt-left and tilt-back steps, so releasing the control eases the car back from its
 * current tilt.
 */
using UnityEngine;
using System.Collections;

public class LeftMovement : MonoBehaviour {
    
	private GameObject thePlayer;
	/// <summary>
	/// Empty means not moving; FixedUpdate then keeps easing the car back to -90.
	/// </summary>
	private string action = string.Empty;

	private float rotatorZ = -90.0f;

    //---- as a singleton
    private static LeftMovement myInstance;

	public static LeftMovement Instance {
        get {
            if(myInstance == null) {
                    myInstance = FindObjectOfType(typeof(LeftMovement)) as LeftMovement;
            }
         
            return myInstance;
        }
    }
    //-------------------
    
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void moveLeft() {
		action="moveLeft";
	}
	
	public void stopLeft() {
		action=string.Empty;
		// Zeroes the vertical velocity as well as the horizontal one.
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}
	
	void FixedUpdate () {

		if(action=="moveLeft") {
			// Keeps the current vertical velocity and replaces only the horizontal speed with 5
			// units per second to the left.
			thePlayer.rigidbody2D.velocity = new Vector2(- 5,thePlayer.rigidbody2D.velocity.y);
			
			//rotate to left limited at position -85
			StartCoroutine( playerRotateLeft() );

			//limited at left
			if(thePlayer.transform.position.x<-4.7) {
				// Past x = -4.7 the velocity is zeroed each step.
				thePlayer.rigidbody2D.velocity = Vector3.zero;
				
			}
		}  else {

			//limited rotate position to -90 for normal view, means rotate back when stopped
			StartCoroutine( playerRotateBack() );

		}

	}
	
	/// <summary>
	/// All the work runs before the yield, so each call changes the angle at once. Starting from
	/// -90, 24 calls reach -85.2, and the 25th would give -85.0, which the clamp sets back to
	/// -85.2.
	/// </summary>
	private IEnumerator playerRotateLeft() {
		
		rotatorZ = rotatorZ + 0.2f;
		
		if(rotatorZ>-85.1f) {
			rotatorZ = -85.2f;
		}
		
		thePlayer.transform.rotation = Quaternion.Euler(0, 0, rotatorZ); //-90 , 0, -85
		
		yield return new WaitForSeconds(0.003f);
		
	}

	private IEnumerator playerRotateBack() {
		rotatorZ = rotatorZ - 0.4f;

		// Goes down 0.4 per physics step, so a full -85.2 tilt returns to -90 in about 12 steps.
		if(rotatorZ < -90.1f) {
			rotatorZ = -90.0f;
		}

		thePlayer.transform.rotation = Quaternion.Euler(0, 0, rotatorZ); //-90 , 0, -85

		yield return new WaitForSeconds(0.000003f);

	}

}
