using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour {

	public float[] xPositions;	// use on enemy cars only

	public GameObject enemyPrefab;
	
	public int occuringQty;

	private float enemyDurationBegin;
	private float enemyDurationEnd;
	
	private int candyScore;

    //---- as a singleton
    private static EnemyGenerator myInstance;

	public static EnemyGenerator Instance {
        get {
            if(myInstance == null) {
                    myInstance = FindObjectOfType(typeof(EnemyGenerator)) as EnemyGenerator;
            }
         
            return myInstance;
        }
    }
    //-------------------

	// Use this for initialization
	void Start () {

		occuringQty 		= 2;
		enemyDurationBegin 	= 6.60f;
		enemyDurationEnd 	= 9.60f;



		//game items
		StartCoroutine( enemyGenerator() );	//enemy generator

		//applied the x position of where is the user about 3s
		//useful for when key arrow right or left
		StartCoroutine( appliedPlayerPosition() );

	}

	// Update is called once per frame
	void Update () {

	}

	public void setEnemyDuration(float begin,float end) {
		enemyDurationBegin = begin;
		enemyDurationEnd = end;
	}

	public void setEnemyOccuringQty(int qty) {
		occuringQty = qty;
	}

	private IEnumerator appliedPlayerPosition() {
		yield return new WaitForSeconds (3.0f);
		// Overwrites slot 6 with the player's x three seconds in, so xPositions needs at least
		// seven entries.
		xPositions[6] = PlayerController.Instance.getCurrentXPositionOfPlayer();
	}


	private IEnumerator enemyGenerator () {
		
		// The first wave comes five seconds after Start. After that, each wave is followed by a
		// pause between enemyDurationBegin and enemyDurationEnd.
		yield return new WaitForSeconds(5.0f);	//5s
		
		while(true) {
			
			//player game over - stop generate game items
			int gameOver = PlayerController.Instance.getGameOverFlag();
			
			// Once the game-over flag is 1 the loop ends, and nothing here restarts it.
			if (gameOver==1) {
				break;
			}
			
			// choose like, 3 times from xPositions array
			List<int> randomOfXPosition = new List<int>();
			
			//create the monster at those random x position
			for (int i=0;i<occuringQty;i++) {

				// occuringQty must not exceed xPositions.Length. Otherwise no unused index is left
				// and this loop keeps retrying forever.
				int rand = Random.Range (0,this.xPositions.Length);

				int indexOfVal = randomOfXPosition.IndexOf(rand);

				if(indexOfVal==-1) {
					randomOfXPosition.Add( rand );
				} else {
					// A repeated index does not count, so the wave gets exactly occuringQty
					// distinct lanes.
					i--;
				}
				
			} //for-loop
			
			foreach (int the_x_position in randomOfXPosition) {
				
				//player game over
				if (PlayerController.Instance.getGameOverFlag()==1) {
					break;
				}
				
				//create them in realtime, not all at once
				Instantiate (this.enemyPrefab, new Vector3 (this.xPositions[the_x_position],13.0f, -5.0f), this.enemyPrefab.transform.rotation );
				
				// Spawns are spaced 0.5 to 1.3 seconds apart.
				yield return new WaitForSeconds(Random.Range(0.5f,1.3f));
				
			}//foreach
			
			//stop for a while
			yield return new WaitForSeconds(Random.Range (this.enemyDurationBegin,this.enemyDurationEnd));
		
		}//while
		
		
	}
	
}
