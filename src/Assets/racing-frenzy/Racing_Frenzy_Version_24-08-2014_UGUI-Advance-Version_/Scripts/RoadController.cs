/*
 * Lays out 12 road copies at start. Once PlayerController's countdown hits 0, it spawns one at
 * roadSpawn every 0.375 seconds indefinitely, and callonce stops that coroutine from starting
 * twice.
 */
using UnityEngine;
using System.Collections;

public class RoadController : MonoBehaviour
{
	public GameObject roadPrefab;
	public GameObject roadSpawn;
	
	private int countdown;
	private float road_y;
	
	private int callonce;
	
	void Start ()
	{
		road_y = -12.0f;
		
		// The copies sit from y = -8.1 up to 34.8, in steps of 3.9.
		for (int i = 0; i < 12; i++) {
			road_y += 3.9f;
			Instantiate (roadPrefab, new Vector3 (0, road_y, 0), Quaternion.identity);
		}
	}
	
	void Update ()
	{
		countdown = PlayerController.Instance.getCountdownSecound();
		
		if (countdown == 0) {
			if (callonce == 0) { 
				StartCoroutine (genRoadRacing ());
				callonce = 1;
			}
		}
	}
	
	IEnumerator genRoadRacing ()
	{
		while (true) {
			Instantiate (roadPrefab, roadSpawn.transform.position, Quaternion.identity);
			
			yield return new WaitForSeconds(0.375f);
		} 
	}
}
