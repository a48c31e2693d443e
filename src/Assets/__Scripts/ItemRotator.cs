/*
 * Moves a pickup item down the screen at a fixed speed, spins it, and removes it once it falls
 * below y = -10. When magneticEffectOn has been called, each frame also pulls the item toward the
 * object tagged "Player" until magneticEffectOff is called. The Instance property returns the
 * first ItemRotator the scene search finds.
 */
using UnityEngine;

public class ItemRotator : MonoBehaviour {
    
	public float rotateSpeed = 5.0f;
	public float moveYSpeed = -2.0f;
    
	private GameObject thePlayer;
	private int IsMagneticOn;
	private string OnTriggerSaid;

    //---- as a singleton
    private static ItemRotator myInstance;

	public static ItemRotator Instance {
        get {
            if(myInstance == null) {
                    myInstance = FindObjectOfType(typeof(ItemRotator)) as ItemRotator;
            }
         
            return myInstance;
        }
    }
    //-------------------
    
	// Use this for initialization
	void Start () {
		thePlayer 		= GameObject.FindGameObjectWithTag("Player");
		
		//speed
		if (this.gameObject.name=="candyPrefab") {
			// Only objects named exactly "candyPrefab" or "coinPrefab" fall at -10; every other
			// item keeps the inspector value.
			this.moveYSpeed = -10.0f;
		}
		
		if (this.gameObject.name=="coinPrefab") {
			this.moveYSpeed = -10.0f;
		}
		
		//z-sorting
		this.gameObject.renderer.sortingLayerName = "Foreground";
		this.gameObject.renderer.sortingOrder = 0;
		
		IsMagneticOn		= 0;
		OnTriggerSaid		= "no";
	}
	
	// Update is called once per frame
	void Update () {
		
		IsMagneticOn 		= PlayerController.Instance.getMagneticOn();
		
		if (rotateSpeed>0) {
			// The Vector2 becomes (0,30,0), so with rotateSpeed 5 the item turns 150 degrees per
			// second around Y.
			this.gameObject.transform.Rotate(new Vector2(0,30)*rotateSpeed*Time.deltaTime);
		}
		
		if (transform.position.y<-10) {
			Destroy(this.gameObject);	//destroy since

		}
		
		if (OnTriggerSaid=="yes") {

			float step = 13.0f * Time.deltaTime ;
			// Moves at 13 units per second on top of the fall velocity that FixedUpdate keeps
			// setting.
			transform.position = Vector3.MoveTowards(transform.position,thePlayer.transform.position,step);

		}
	}

	public void magneticEffectOn() {
		OnTriggerSaid = "yes";
	}
	
	public void magneticEffectOff() {
		OnTriggerSaid = "no";
	}
	
	void FixedUpdate () {
	 	// The velocity is set again on every physics step, so any other change to the falling
	 	// speed lasts only until the next step.
	 	transform.rigidbody2D.velocity = new Vector2(0.0f,this.moveYSpeed);
	}
}
