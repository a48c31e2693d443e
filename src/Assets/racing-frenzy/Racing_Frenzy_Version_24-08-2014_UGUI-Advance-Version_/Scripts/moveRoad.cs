/*
 * Once the countdown is at or below 0 and the game is not over, moves a road piece down at
 * scrollSpeed units per second and destroys it below y = -20. setRoadSpeed ignores values of 0 or
 * less.
 */
using UnityEngine;

public class moveRoad : MonoBehaviour
{
	public float scrollSpeed;
	private static moveRoad myInstance;
	
	public static moveRoad Instance{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(moveRoad)) as moveRoad;
			}
			return myInstance;
		}
	}
	
	public void setRoadSpeed(float newRoadSpeed)
	{
		if(newRoadSpeed > 0)
		{
			//setting new speed for moving road
			scrollSpeed = newRoadSpeed;
		}
	}
	
	public float getRoadSpeed()
	{
		//return road speed value
		return scrollSpeed;
	}

	void Start ()
	{

	}

	void Update ()
	{
		int gameIsOver = PlayerController.Instance.getGameOverFlag();

		if(gameIsOver == 0)
		{
			int countdown = PlayerController.Instance.getCountdownSecound();

			if (countdown <= 0)
			{
				// At speed 10 and 60 fps this is about 0.167 units per frame.
				transform.Translate(Vector3.down * Time.deltaTime * scrollSpeed);

				if (transform.position.y < -20) 
				{
					Destroy(gameObject);
				}
			}
		}
		else
		{
			transform.Translate(new Vector3(0, 0, 0));
		}

	}
}
