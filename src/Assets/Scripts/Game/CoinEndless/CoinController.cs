/*
 * Spawns candy and coin set prefabs in a timed chain, one every 1.56 s starting 5 s after Start,
 * until PlayerController reports game over at the top of a pass. The first set keeps its prefab's
 * position. Later sets use their prefab's x and z, with a y of lastPositionOfPrevious plus 5 for
 * coin sets or plus 3 for candy sets.
 */
using UnityEngine;
using System.Collections;

public class CoinController : MonoBehaviour {
	public GameObject[] coinsSets;
	public GameObject[] candySets;
	
	private Vector3 lastPositionOfPrevious;
	private GameObject gameItem;

	private int firstOccur = 1;
	private int TimeOfOccur = 1;
	private float timeGap = 1.56f;

	// Use this for initialization
	void Start () {
		StartCoroutine(candyGenerator());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator candyGenerator()
	{
		yield return new WaitForSeconds(5);

		while(true)
		{
			int gameOver = PlayerController.Instance.getGameOverFlag();
			if(gameOver == 1) break; // loop candy grinater 
			
			// Integer Random.Range excludes the maximum, so this picks 0 to 10 and candySets needs
			// at least 11 entries; coin sets pick 0 to 8 from at least 9.
			int randCandySet = Random.Range(0,11);

			if(firstOccur == 1)
			{
				Instantiate(candySets[randCandySet],candySets[randCandySet].transform.position, candySets[randCandySet].transform.rotation);
				yield return new WaitForSeconds(timeGap);
				lastPositionOfPrevious = candySets[randCandySet].transform.position;
				firstOccur = 0;
			}else{
				// TimeOfOccur starts at 1, so after the first candy set the pattern is three candy
				// sets, then a coin set, repeating.
				if(TimeOfOccur % 4 == 0)
				{
					int randCoinSet = Random.Range(0,9);
					Instantiate(coinsSets[randCoinSet],new Vector3(coinsSets[randCoinSet].transform.position.x,lastPositionOfPrevious.y + 5.0f,coinsSets[randCoinSet].transform.position.z), coinsSets[randCoinSet].transform.rotation);
					yield return new WaitForSeconds(timeGap);
					lastPositionOfPrevious = coinsSets[randCoinSet].transform.position;
				}else
				{
					Instantiate(candySets[randCandySet],new Vector3(candySets[randCandySet].transform.position.x,lastPositionOfPrevious.y + 3f,candySets[randCandySet].transform.position.z), candySets[randCandySet].transform.rotation);
					yield return new WaitForSeconds(timeGap);
					lastPositionOfPrevious = candySets[randCandySet].transform.position;
				}
				
				TimeOfOccur++;
			}
		}
	}

}
