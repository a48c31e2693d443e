/*
 * Flies a bonus object toward the Player-tagged object. Start disables its collisions with three
 * layers, puts it in the Foreground sorting layer and starts a 1.7 second iTween path up the side
 * of the screen opposite the player. Each frame, Update also pulls it straight toward the player's
 * current position at 13 units per second. Update also writes that position into the last point of
 * both path arrays.
 */
using UnityEngine;

public class candyBonusController : MonoBehaviour
{
	GameObject thePlayer;
	
	int bonusBackFlag;
	
	Vector3 [] bonusPathRight = new Vector3[4];
	Vector3 [] bonusPathLeft = new Vector3[4];
	
	private static candyBonusController myInstance;
	
	public static candyBonusController Instance
	{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(candyBonusController)) as candyBonusController;
			}
			return myInstance;
		}
	}
	
	void Start ()
	{
		bonusBackFlag = 0;
		
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("bonuslayer"), LayerMask.NameToLayer("gameitem"));
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("bonuslayer"), LayerMask.NameToLayer("enemylayer"));
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("bonuslayer"), LayerMask.NameToLayer("poweruplayer"));
		
		gameObject.renderer.sortingLayerName = "Foreground";
		gameObject.renderer.sortingOrder = 0;
		
		bonusPathRight[0] = new Vector3(0, -11.0f, 0);
		bonusPathRight[1] = new Vector3(4.761136f, -5.193971f, 0);
		bonusPathRight[2] = new Vector3(4.047383f, 1.387047f, 0);
		bonusPathRight[3] = thePlayer.transform.position;
		
		bonusPathLeft[0] = new Vector3(0, -11.0f, 0);
		bonusPathLeft[1] = new Vector3(-4.761136f, -5.193971f, 0);
		bonusPathLeft[2] = new Vector3(-4.047383f, 1.387047f, 0);
		bonusPathLeft[3] = thePlayer.transform.position;
		
		// A player right of centre (x > 0) gets the path with negative x points, and the reverse
		// for a player on the left, so the curve approaches from the far side.
		if (thePlayer.transform.position.x > 0.0f) {
			iTween.MoveTo (gameObject, iTween.Hash ("path", bonusPathLeft, "time", 1.7, "easetype", iTween.EaseType.easeInSine));	
		} else {
			iTween.MoveTo(gameObject, iTween.Hash("path", bonusPathRight, "time", 1.7, "easetype", iTween.EaseType.easeInSine));
		}	
	}
	
	void Update ()
	{
		bonusPathRight[3] = thePlayer.transform.position;
		bonusPathLeft[3] = thePlayer.transform.position;
		
		// 13 * deltaTime is about 0.217 units per frame at 60 fps.
		float step = 13.0f * Time.deltaTime;
		gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, thePlayer.transform.position, step);
	}
}
