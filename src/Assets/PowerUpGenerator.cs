/*
 * Spawns power-up prefabs at random during the race. Start launches PowerUpRandom, which waits a
 * random time between powerUpDurationBegin and powerUpDurationEnd, 10 to 15 seconds unless
 * setPowerUpDuration changes them. It then drops several random prefabs at y 20 with random x, 0.2
 * to 2 seconds apart, and stops once PlayerController reports game over. createAndAppliedPowerUp
 * instead places one chosen prefab at the player's position.
 */
using UnityEngine;
using System.Collections;
using System;

public class PowerUpGenerator : MonoBehaviour {
	
	public GameObject[] PowerUpPrefab;
	
	private GameObject thePlayer;
	
	private static PowerUpGenerator myInstance;
	private float powerUpDurationBegin = 10f;
	private float powerUpDurationEnd = 15f;
	
	public static PowerUpGenerator Instance{
		get {
			if( myInstance == null ){
				myInstance = FindObjectOfType( typeof( PowerUpGenerator ) ) as PowerUpGenerator;
			}
			return myInstance;
		}
	} // Instance()
	
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		StartCoroutine(PowerUpRandom());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setPowerUpDuration(float begin, float end){
		powerUpDurationBegin = begin;
		powerUpDurationEnd = end;
	}
	
	/// <summary>
	/// Maps "supply_hp" to prefab 1, "supply_superspeed" to 2 and "supply_magnetic" to 0; any other
	/// string spawns nothing.
	/// </summary>
	public void createAndAppliedPowerUp(string powerUpType){
		if(powerUpType == "supply_hp"){
			Instantiate(PowerUpPrefab[1],thePlayer.transform.position,PowerUpPrefab[1].transform.rotation);
		}else if(powerUpType == "supply_superspeed"){
			Instantiate(PowerUpPrefab[2],thePlayer.transform.position,PowerUpPrefab[2].transform.rotation);
		}else if (powerUpType == "supply_magnetic"){
			Instantiate(PowerUpPrefab[0],thePlayer.transform.position,PowerUpPrefab[0].transform.rotation);
		}
	}
	
	private IEnumerator PowerUpRandom(){
		while(true){
			int gameOver = PlayerController.Instance.getGameOverFlag();
			if(gameOver == 1){
				break;
			}
			// The int Range returns 1 or 2, and the loop runs while i <= powerUpQTY, so each wave
			// spawns 2 or 3 items.
			int powerUpQTY = UnityEngine.Random.Range(1, 3);
			yield return new WaitForSeconds(UnityEngine.Random.Range(powerUpDurationBegin,powerUpDurationEnd));
			for(int i=0; i <= powerUpQTY; i++){
				// Rechecked before each spawn so no item appears after game over; the outer loop
				// then exits on its next check.
				gameOver = PlayerController.Instance.getGameOverFlag();
				if(gameOver == 0){
					int randomPowerUp = UnityEngine.Random.Range(0,PowerUpPrefab.Length);
					Instantiate(PowerUpPrefab[randomPowerUp], new Vector3(UnityEngine.Random.Range(-5.6f,5.6f), 20, -5), PowerUpPrefab[randomPowerUp].transform.rotation);
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f,2f));
				}
			}
		}
	}
}
