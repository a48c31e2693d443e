/*
 * While the game runs, keeps at least five road sets in the scene. Each frame it counts objects
 * tagged RoadSet and, if there are fewer than five, instantiates currentRoad, the first of
 * roadPrefabs, at roadSpawn's height.
 */
using UnityEngine;

public class RoadSetController : MonoBehaviour
{
	private static RoadSetController myInstance;
	
	public GameObject[] roadPrefabs;
	public GameObject roadSpawn;
	
	private GameObject currentRoad;
	
	private int countdown;
	private GameObject[] allRoads;
	
	public static RoadSetController Instance
	{
		get{
			if (myInstance == null) {
				myInstance = FindObjectOfType (typeof(RoadSetController)) as RoadSetController;
			}
			return myInstance;
		}
	}
		
	void Start ()
	{
		currentRoad = roadPrefabs[0];
	}
	
	void Update ()
	{
		int gameIsOver = PlayerController.Instance.getGameOverFlag();
		
		if(gameIsOver == 0)
		{
			allRoads = GameObject.FindGameObjectsWithTag ("RoadSet");
			
			// It adds at most one per frame, so a larger shortfall is filled over several frames.
			if (allRoads.Length < 5) {
				genRoadRacing ();
			}
		}
	}
	
	void genRoadRacing ()
	{
		Instantiate (currentRoad, new Vector3 (0, roadSpawn.transform.position.y, 4.09f), Quaternion.identity);
	}
}
