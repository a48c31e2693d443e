/*
 * Scrolls a road sprite downward in a repeating loop while the game runs, recomputing its position
 * from the start point each frame. setRoadSurface cross-fades to a sprite loaded from Resources:
 * it fades out, swaps the sprite and fades back in.
 */
using UnityEngine;
using System.Collections;

public class RoadBackground : MonoBehaviour
{
	public float scrollSpeed;
	public float tileSizeY;
	
	private Vector3 startPosition;
	
	private static RoadBackground myInstance;
	
	public static RoadBackground Instance
	{
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(RoadBackground)) as RoadBackground;
			}
			return myInstance;
		}
	}
	
	void Start ()
	{
		startPosition = transform.position;
	}
	
	void Update ()
	{
		int gameIsOver = PlayerController.Instance.getGameOverFlag();
		
		if(gameIsOver == 0)
		{
			// Mathf.Repeat wraps the offset into [0, tileSizeY). With speed 2 and tile 10, at t =
			// 7 s the offset is 14 mod 10 = 4, so it jumps back every 5 s.
			float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeY);
			transform.position = startPosition + Vector3.down * newPosition;
		}
		else
		{
			transform.Translate(new Vector3(0, 0, 0));
		}
	}
	
	public void setRoadSurface(string roadPath)
	{
		StartCoroutine(applyingBackgroundAnimation(roadPath));
	}
	
	IEnumerator applyingBackgroundAnimation(string roadPath)
	{
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
		float colorAlpha = 1.0f;
		
		do{
		
			colorAlpha -= 0.1f;
			renderer.color = new Color( 1f, 1f, 1f, colorAlpha );
			yield return new WaitForSeconds(0.03f);
		
		}while(renderer.color.a >= 0.0f);
		
		Sprite road;
		
		road = (Sprite)Resources.Load(roadPath, typeof(Sprite));
		
		renderer.sprite = road;
		
		do{
			
			colorAlpha += 0.1f;
			renderer.color = new Color( 1f, 1f, 1f, colorAlpha );
			yield return new WaitForSeconds(0.03f);
			
		}while(renderer.color.a <= 1.0f);
	}
	
}
