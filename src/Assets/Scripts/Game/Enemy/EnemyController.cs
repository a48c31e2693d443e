/*
 * Drives a falling enemy car: a 4 s blink of its notification child comes first, then FixedUpdate
 * either holds it at a steady downward speed or starts a braking spin, chosen at random in Start.
 * When the car first drops below y -9, Update records the spot, and createBonus spawns 11 bonus
 * copies there before destroying the car.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

	public GameObject candyBonusPrefab;

	private int enemyStyle;
	private int oneTimePosition_Flag; 
	private float breakCar = -15f;
	private Vector3 oneTimePosition;
	private int start = 0;

	private GameObject enemy_noti;
	private GameObject enemy_smoke;

	// Use this for initialization
	void Start () {
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("gameitem"), LayerMask.NameToLayer("enemylayer"));
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("gameitem"), LayerMask.NameToLayer("poweruplayer"));

		enemy_noti = this.gameObject.transform.FindChild("NotificationEnemy").gameObject;
		enemy_smoke = this.gameObject.transform.FindChild("SmokeTrailEnemy").gameObject;
		enemy_smoke.particleSystem.renderer.sortingLayerName = "Foreground";
		enemy_smoke.particleSystem.renderer.sortingOrder = 2;
		enemy_smoke.particleSystem.Play();

		// The integer range is -6 to 5: the five values 1 to 5 give the straight style, the other
		// seven the braking style.
		int chance_random = Random.Range(-6, 6);

		if(chance_random > 0)
		{
			enemyStyle = 1;
		}else{
			enemyStyle = 2;
		}
		StartCoroutine(countdown());
	}
	
	// Update is called once per frame
	void Update () {
		if(this.gameObject.transform.position.y < -9f
		   && oneTimePosition_Flag == 0)
		{
			oneTimePosition = this.gameObject.transform.position;
			StartCoroutine(createBonus());
			oneTimePosition_Flag = 1;
		}
	} // end update

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.name == "Player Car")
		{
				
		}
	} // end ontriggerEnter2D

	IEnumerator createBonus(){
		int createObj = 0;
		while(createObj < 11)
		{
			Instantiate(candyBonusPrefab,oneTimePosition, candyBonusPrefab.transform.rotation);
			// Eleven copies, 0.09 s apart, take about one second before the car is destroyed.
			yield return new WaitForSeconds(0.09f);
			createObj++;
		}

		Destroy(this.gameObject);
	}

	void FixedUpdate()
	{
		if(start == 1)
		{
			if(enemyStyle == 1)
			{
				// Reapplied every physics step while start is 1, holding the fall at 15 units per
				// second.
				this.gameObject.rigidbody2D.velocity = new Vector2(0 , -15.0f); // compare to mass of enemy
			}else if (enemyStyle == 2){
				StartCoroutine(appliedEnemyStyle_2());
				start = 2;	// the brake coroutine drives the car from now on
			}
		}
	}

	IEnumerator appliedEnemyStyle_2()
	{
		this.gameObject.rigidbody2D.velocity = new Vector2(0 , breakCar);
		yield return new WaitForSeconds(0.5f);

		enemy_smoke.particleSystem.Stop();
		// Raises the velocity from -15 to -10 in five steps, turning 15 degrees on each, 75 in
		// all. The 0.001 s wait is shorter than a frame, so roughly one step runs per frame.
		while(breakCar < -10)
		{
			breakCar++;
			this.gameObject.rigidbody2D.velocity = new Vector2(0 , breakCar);

			// spinning the cars....
			float newZ = this.gameObject.transform.localEulerAngles.z + 15f;
			this.gameObject.transform.localEulerAngles = new Vector3(0f,0f,newZ);
			yield return new WaitForSeconds(0.001f);
		}

	}

	/// <summary>
	/// Four on/off blinks at 0.5 s per state, then a final 0.5 s before movement starts: 4 s in
	/// total.
	/// </summary>
	IEnumerator countdown()
	{
		enemy_noti.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		enemy_noti.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		
		start = 1;
	}


}
