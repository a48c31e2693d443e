/*
 * Turns mouse clicks or touches into game actions by raycasting at the input point against mask
 * and acting on the hit object's name. The arrows start and stop LeftMovement and RightMovement,
 * the nitrous icon starts nitrous, and anything else goes to PlayerController.theInputToMoving.
 * useTouch picks the path. The mouse path remembers one pressed button, while the touch path maps
 * each fingerId to its button so a release stops the right control.
 */
using UnityEngine;
using System.Collections.Generic;

public class inputManager : MonoBehaviour
{
	public LayerMask mask = -1;
	public bool useTouch;
	
	RaycastHit2D hit;
	Vector3 inputPos;
	Transform button;
	Dictionary<int, Transform> fingerButtons = new Dictionary<int, Transform>();	// the button each finger went down on
	
	void Update ()
	{
		if (useTouch) {
			GetTouches();
		}else{
			GetClicks();
		}
	}
	
	void GetClicks ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			inputPos.z = 1;

			// A zero-direction ray of length 0.1 works as a point query, hitting only a collider
			// under the input position.
			hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask);
			if (hit.collider != null)
			{
				button = hit.transform;

				if(button.name == "Right-Arrow")
				{
					RightMovement.Instance.moveRight();
				}
				else if(button.name == "Left-Arrow")
				{
					LeftMovement.Instance.moveLeft();
				}else if(button.name == "Nitrous-Icon")
				{
					//call startNitrous()
					PlayerNitrousController.Instance.startNitrous();
				}else{
				
					//call theInputToMoving()
					PlayerController.Instance.theInputToMoving(button);
				}
					
					
				ButtonDown(button);
			}
		}
		else if (Input.GetMouseButtonUp(0) && button != null)
		{
			ButtonUp(button);
			
			if(button.name == "Right-Arrow")
			{
				RightMovement.Instance.stopRight();
			}
			
			if(button.name == "Left-Arrow")
			{
				LeftMovement.Instance.stopLeft();
			}
		}
	}
	
	void GetTouches()
	{
		
		Touch[] myTouches = Input.touches;
		for(int i = 0; i < myTouches.Length; i++)
		{
			
			Debug.Log("touch : " + myTouches[i].fingerId.ToString());
			
			inputPos = Camera.main.ScreenToWorldPoint(myTouches[i].position);
			
				inputPos.z = 1;
			
			// Stationary is included, so a held finger re-raycasts every frame and reapplies its
			// move call.
			if (myTouches[i].phase == TouchPhase.Began || myTouches[i].phase == TouchPhase.Stationary)
			{
					if (myTouches[i].phase != TouchPhase.Canceled)
					{
						hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask);

						if (hit.collider != null)
						{
							Debug.Log("button.name began = " + hit.transform.name.ToString());

							button = hit.transform;
							fingerButtons[myTouches[i].fingerId] = button;

							if(button.name == "Right-Arrow")
							{
								// Stopping the other direction first keeps only one arrow's
								// movement active at a time.
								LeftMovement.Instance.stopLeft();
								RightMovement.Instance.moveRight();
							}
							else if(button.name == "Left-Arrow")
							{
								RightMovement.Instance.stopRight();
								LeftMovement.Instance.moveLeft();
							}
							else if(button.name == "Nitrous-Icon")
							{
								// This fires only on Began, so a held finger starts nitrous once
								// rather than every frame.
								if(myTouches[i].phase == TouchPhase.Began)
								{
									PlayerNitrousController.Instance.startNitrous();
								}
							}else{
								PlayerController.Instance.theInputToMoving(button);
							}

							ButtonDown(button);
						}
					}
					
			}else if (myTouches[i].phase == TouchPhase.Canceled || myTouches[i].phase == TouchPhase.Ended){
					// TryGetValue sets button to null when this finger has no recorded hit, so the
					// null check below skips release handling.
					fingerButtons.TryGetValue(myTouches[i].fingerId, out button);
					fingerButtons.Remove(myTouches[i].fingerId);
					if (button != null)
					{
						ButtonUp(button);
						
						if(button.name == "Right-Arrow")
						{
							//call RightMovement.Instance.stopRight()
							RightMovement.Instance.stopRight();
						}

						if(button.name == "Left-Arrow")
						{
							//call LeftMovement.Instance.stopLeft()
							LeftMovement.Instance.stopLeft();
						}
					}
			}
		}
	}
	
	public void ButtonDown (Transform button)
	{
		// Pressed buttons scale to 0.45 and released ones to 0.6; the play, pause and nitrous
		// icons are never rescaled.
		if(button.name != "Play-Icon" && button.name != "Pause-Icon" && button.name != "Nitrous-Icon")
			button.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
	}
	
	public void ButtonUp (Transform button)
	{
		if(button.name != "Play-Icon" && button.name != "Pause-Icon" && button.name != "Nitrous-Icon")
			button.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
	}
}
