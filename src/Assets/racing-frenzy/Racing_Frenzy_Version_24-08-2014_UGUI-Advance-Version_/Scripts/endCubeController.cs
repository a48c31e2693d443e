/*
 * Holds a candy bonus prefab reference; Start and Update are empty.
 */
using UnityEngine;

public class endCubeController : MonoBehaviour
{
	public GameObject candyBonusPrefab;
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
}
