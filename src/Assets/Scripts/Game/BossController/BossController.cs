/*
 * Runs a boss encounter on coroutines and on flags that Update polls. After Start or reActiveBoss,
 * the entrance coroutine waits 10.5 s and shows the health bar. It then launches the boss and sets
 * moveBoss so Update slides it toward the player's x. It also starts the bar drain and spawns
 * bossStuff copies until the boss is below y -9. When the bar reaches exactly 0, Update sends the
 * boss upward once, and above y 20 it is parked at y -11 under the player.
 */
using UnityEngine;
using System.Collections;

public class BossController : MonoBehaviour {
	public GameObject bossStuff;

	public float bossHPstep = 0.1f;
	public UISlider bossHealthBar;

	private GameObject thePlayer;
	private int moveBoss;
	/// <summary>
	/// Set back to 1 by bossFollowing every 4 s, and cleared by Update once the boss sits over the
	/// player and more than 7 units above.
	/// </summary>
	private int bossFollowLoop;
	private int bossDeathOnecTime;
	private static BossController myInstance;

	public static BossController Instance
	{
		get
		{
			if(myInstance == null)
			{
				myInstance = (BossController)FindObjectOfType(typeof(BossController));
			}
			return myInstance;
		}
	}

	/// <summary>
	/// Read on each drain tick, so a new step applies from the next second; 0.05 empties a full bar
	/// in about 20 ticks.
	/// </summary>
	public void setBossHPstep(float hpStep)
	{
		bossHPstep = hpStep;
	}
	
	// Use this for initialization
	void Start () {
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		moveBoss = 0;
		bossDeathOnecTime = 0;
		bossHealthBar.value = 1f;
		bossHealthBar.gameObject.SetActive(false);
		StartCoroutine(startBossIntoTheScene());

	}

	public void reActiveBoss()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		moveBoss = 0;
		bossDeathOnecTime = 0;
		bossHealthBar.value = 1f;
		bossHealthBar.gameObject.SetActive(false);
		StartCoroutine(startBossIntoTheScene());
	}

	IEnumerator startBossIntoTheScene() {
		


		yield return new WaitForSeconds(10.5f);
		bossHealthBar.gameObject.SetActive(true);

		this.gameObject.rigidbody2D.velocity = new Vector2(this.gameObject.rigidbody2D.velocity.x , 5);
		yield return new WaitForSeconds(0.6f);

		if(thePlayer.transform.position.x > 0)
		{
			this.gameObject.rigidbody2D.velocity = new Vector2(-2 , this.gameObject.rigidbody2D.velocity.y);
		}
		else{
			this.gameObject.rigidbody2D.velocity = new Vector2(2 , this.gameObject.rigidbody2D.velocity.y);
		}
		this.gameObject.rigidbody2D.velocity = new Vector2(this.gameObject.rigidbody2D.velocity.x , 6);

		yield return new WaitForSeconds(1f);
		moveBoss = 1;

		// reduce boss hp
		yield return new WaitForSeconds(1f);
		// The first drain tick comes 2 s after tracking starts: 1 s here plus the drain's own
		// delay.
		StartCoroutine(reductBossBar());

		while(true)
		{
			yield return new WaitForSeconds(Random.Range(0.4f, 0.8f));
			Instantiate(bossStuff,this.gameObject.transform.position,Quaternion.identity); 

			// Checked after spawning, so one more copy appears on the pass that finds the boss
			// below -9.
			if(this.gameObject.transform.position.y < -9f) break;

		}


	}



	void Update () {
		if(moveBoss == 1)
		{
			// MoveTowards returns the target itself once it is within one step (5 units/s, about
			// 0.083 at 60 fps), so the exact x comparison below can succeed.
			float step = 5 * Time.deltaTime;
			this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,new Vector3(thePlayer.transform.position.x ,transform.position.y,transform.position.z), step);

			// check the condition to start follow theplayer  
			if(thePlayer.transform.position.x == transform.position.x
			   && transform.position.y - thePlayer.transform.position.y > 7f
			   )
			{
				// --->> than start following loop
				this.gameObject.rigidbody2D.velocity = Vector2.zero;
				StartCoroutine(bossFollowing());
				moveBoss = 0;
			}

		}

		if(bossHealthBar.value == 0)
		{
			// boss death
			if(bossDeathOnecTime == 0)
			{
				StartCoroutine(bossGoOutFromScene());
				bossDeathOnecTime = 1;
			}

		}
		// following ...
		else if(bossFollowLoop == 1)
		{
			float step = 5 * Time.deltaTime;
			this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,new Vector3(thePlayer.transform.position.x ,transform.position.y,transform.position.z), step);

			// re check if player get out of boss distance
			if(thePlayer.transform.position.x == transform.position.x
			   && transform.position.y - thePlayer.transform.position.y > 7f
			   )
			{
				// can see player then stop following him
				this.gameObject.rigidbody2D.velocity = Vector2.zero;
				bossFollowLoop = 0;

			}
		}

		// boss fly out from the game !!
		if(this.gameObject.transform.position.y > 20)
		{
			transform.position = new Vector3(thePlayer.transform.position.x , -11 , -5);
			// kill the velocity
			this.gameObject.rigidbody2D.velocity = Vector2.zero;
		}

		// Exact match with the parked height; any vertical drift off -11 ends this tracking.
		if(this.gameObject.transform.position.y == -11)
		{
			float step = 5 * Time.deltaTime;
			this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position,new Vector3(thePlayer.transform.position.x ,transform.position.y,transform.position.z), step);
		}
		
	}

	IEnumerator bossGoOutFromScene()
	{
		bossHealthBar.gameObject.SetActive(false);

		// fly it !
		this.gameObject.rigidbody2D.velocity = new Vector2(this.gameObject.rigidbody2D.velocity.x, 7);		
		yield return new WaitForSeconds(5f);
	}

	void FixedUpdate()
	{

	}

	/// <summary>
	/// After a 1 s delay, subtracts bossHPstep each second, about ten ticks at 0.1. The closing
	/// write of 0 gives Update the exact value it tests even when the float steps end below zero.
	/// </summary>
	IEnumerator reductBossBar()
	{
		yield return new WaitForSeconds(1f);
		while(bossHealthBar.value > 0)
		{
			bossHealthBar.value -= bossHPstep;
			yield return new WaitForSeconds(1f);
		}
		bossHealthBar.value = 0;
	}

	IEnumerator bossFollowing()
	{
		while(true)
		{
			// set loop flag
			bossFollowLoop = 1;
			yield return new WaitForSeconds(4f);

			// check lo0ping to stop enemy loop before gameover... 
			if(transform.position.y <= -10f) break;
		}
	}


}
