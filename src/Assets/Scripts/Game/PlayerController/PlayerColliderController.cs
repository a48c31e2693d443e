/*
 * Handles the player car's pickups, hits, power-ups and end-of-run scoring. OnTriggerEnter2D tells
 * touched objects apart by exact GameObject name, then updates the coin and candy counters,
 * damages the health bar or starts a power-up coroutine; Update copies the counters to their
 * labels each frame. Magnet and super speed share one pattern: a pickup adds 16 to a countdown and
 * starts the coroutine only when its on-flag is 0, so later pickups lengthen the running one.
 * Time.timeScale is derived from normal_timescale, which moreFasterGamePlay raises and super speed
 * tops up for a while. scoreAnimation shows the results, adds a coin-based bonus to candy and
 * saves both to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;


public class PlayerColliderController : MonoBehaviour
{
	public Camera mainCamera;
	public float moveSpeed = 5f;
	public float moveSpeedToNitrous = 4f;
	public float moveSpeedFromNitrous = 2f;
	
	//======================================== Gui label ==================================
	public UILabel scoreCoinGui;
	public UILabel scoreCandyGui;
	public UILabel countdownGui;
	public UISlider healthBar;
	public UISprite healthBarForeground;

	// gameover
	public UISprite gameOverWindow;
	public UISprite newHighSprite;
	public UILabel resultCoinScore;
	public UILabel resultCandyScore;
	public UILabel percentScore;
	public UI2DSprite thumbOfLevelIndicator;

	// continous button
	public UISprite continueButton;
	// exit window
	public UI2DSprite exitWindow;
	
	private AudioSource gameOverMusic;
	//======================================== gameplay ==================================
	private int countdownSecound = 3;
	private GameObject thePlayer;
	/// <summary>
	/// Fraction of the health bar removed per hazard hit while super speed is off.
	/// </summary>
	private float Player_HP_Reduce_Step;
	private GameObject coinTrailYellow;
	private GameObject coinTrailRed;
	private GameObject coinTrailBlue;
	private GameObject smokeTrail;
	private GameObject[] particleCrashings;
	private GameObject powerUpMagnetic;
	private GameObject powerUpCollected;
	private GameObject powerUpSuperSpeed;
	/// <summary>
	/// 1 while MagneticOn is running; checked so that a pickup does not start a second copy.
	/// </summary>
	private int IsMagneticOn;
	/// <summary>
	/// 1 while SuperSpeedOn runs; hazards are then knocked away by GodLike instead of doing damage.
	/// </summary>
	private int IsSuperSpeedOn;
	/// <summary>
	/// Seconds left on each power-up, counted down once a second by its coroutine; each pickup adds
	/// 16.
	/// </summary>
	private int powerMagneticCountDown;
	private int powerSuperSpeedCountDown;
	private static PlayerController myInstance;
	private int scoreCoinCounting;
	private int scoreCandyCounting;
	private int gameOverFlag;
	private int healthbarBlinkFlag;
	/// <summary>
	/// Base Time.timeScale; super speed adds superspeed_timescale_plus on top of it and returns to
	/// it afterward.
	/// </summary>
	private float normal_timescale = 1f;
	private float superspeed_timescale_plus = 1f;

	/// <summary>
	/// Each tag must match an object in the scene: FindGameObjectWithTag returns null otherwise,
	/// and the next line throws.
	/// </summary>
	void Awake(){
		smokeTrail = GameObject.FindGameObjectWithTag("SmokePlayer");
		smokeTrail.particleSystem.renderer.sortingLayerName = "Foreground";
		smokeTrail.particleSystem.renderer.sortingOrder = 1;
		smokeTrail.particleSystem.Stop();

		powerUpMagnetic = GameObject.FindGameObjectWithTag("PowerUpMagnetic");
		powerUpMagnetic.particleSystem.renderer.sortingLayerName = "Foreground";
		powerUpMagnetic.particleSystem.renderer.sortingOrder = 1;
		powerUpMagnetic.particleSystem.Stop();

		powerUpCollected = GameObject.FindGameObjectWithTag("PowerUpCollected");
		powerUpCollected.particleSystem.renderer.sortingLayerName = "Foreground";
		powerUpCollected.particleSystem.renderer.sortingOrder = 1;
		powerUpCollected.particleSystem.Stop();

		powerUpSuperSpeed = GameObject.FindGameObjectWithTag("PowerUpSuperSpeed");
		powerUpSuperSpeed.particleSystem.renderer.sortingLayerName = "Foreground";
		powerUpSuperSpeed.particleSystem.renderer.sortingOrder = 1;
		powerUpSuperSpeed.particleSystem.Stop();
	}




	// Use this for initialization
	void Start ()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");

		coinTrailYellow = GameObject.FindGameObjectWithTag("CoinTrailYellow");
		coinTrailYellow.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailYellow.particleSystem.renderer.sortingOrder = 1;
		coinTrailYellow.particleSystem.Stop();

		coinTrailRed = GameObject.FindGameObjectWithTag("CoinTrailRed");
		coinTrailRed.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailRed.particleSystem.renderer.sortingOrder = 1;
		coinTrailRed.particleSystem.Stop();

		// coinTrailBlue
		coinTrailBlue = GameObject.FindGameObjectWithTag("CoinTrailBlue");
		coinTrailBlue.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailBlue.particleSystem.renderer.sortingOrder = 1;
		coinTrailBlue.particleSystem.Stop();

		particleCrashings = GameObject.FindGameObjectsWithTag("ParticleCrashing");
		// Every object tagged ParticleCrashing is kept, and all of them are played together on
		// each hit.
		foreach (GameObject goParticleCrashing in particleCrashings) {
			goParticleCrashing.particleSystem.renderer.sortingLayerName = "Foreground";
			goParticleCrashing.particleSystem.renderer.sortingOrder = 2;
			goParticleCrashing.particleSystem.Stop();
		}

	}




	
	// Update is called once per frame
	void Update ()
	{

		scoreCoinGui.text = scoreCoinCounting.ToString();
		scoreCandyGui.text = scoreCandyCounting.ToString();

		// Pickups set the font size to 50; shrinking it by 1 per frame brings it back to 30 in 20
		// frames.
		if(scoreCandyGui.fontSize > 30) scoreCandyGui.fontSize--;
		if(scoreCoinGui.fontSize > 30) scoreCoinGui.fontSize--;

	}

	/// <summary>
	/// Reveals candy, coins and percent with pauses, then counts the bonus up on the candy label.
	/// Percent is coins / 10, and the bonus is candy × percent / 100, truncated: 250 coins and 400
	/// candy give 25 and 100.
	/// </summary>
	IEnumerator scoreAnimation()
	{
		percentScore.text = string.Empty;
		resultCoinScore.text = string.Empty;
		resultCandyScore.text = string.Empty;
		
		continueButton.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		resultCandyScore.text = scoreCandyCounting.ToString();
		
		yield return new WaitForSeconds(0.5f);
		resultCoinScore.text = scoreCoinCounting.ToString();
		
		float scoreCoin_float = scoreCoinCounting;
		float thePercent = scoreCoin_float/10f;
		
		yield return new WaitForSeconds(1f);
		percentScore.text = thePercent.ToString();
		
		float AddMoreScore_float = scoreCandyCounting * (thePercent/100);
		
		int AddMoreScore = (int)AddMoreScore_float;
		
		yield return new WaitForSeconds(1f);
		
		// preparing for increase Candy's score animation
		int AddMoreScore_Original = AddMoreScore;
		int thisIncrease = 0;
		// Steps shrink along with the remainder (1000, 100, 50, 10, then 1), and AddMoreScore +
		// thisIncrease always equals the original, so no step overshoots. For example, 100 goes by
		// one step of 10, then 90 steps of 1. A bonus of 0 skips the loop and leaves the plain
		// unformatted total.
		while(AddMoreScore > 0)
		{
			if(AddMoreScore < 100)
			{
				AddMoreScore--;
				thisIncrease++;
			}
			else if(AddMoreScore >= 100 && AddMoreScore < 300)
			{
				AddMoreScore-=10;
				thisIncrease+=10;
			}
			else if(AddMoreScore >= 300 && AddMoreScore < 600)
			{
				AddMoreScore-=50;
				thisIncrease+=50;
			}
			else if(AddMoreScore >= 600 && AddMoreScore < 1000)
			{
				AddMoreScore-=100;
				thisIncrease+=100;
			}
			else
			{
				AddMoreScore-=1000;
				thisIncrease+=1000;
			}
			// The #,# format inserts group separators, which the save step has to strip before
			// parsing.
			resultCandyScore.text = (scoreCandyCounting + thisIncrease).ToString("#,#");
			
			//  adjust the font size
			if(resultCandyScore.fontSize > 22) resultCandyScore.fontSize--;
			else resultCandyScore.fontSize = 28;

			yield return new WaitForSeconds(0.01f);

			if(thisIncrease >= AddMoreScore_Original)
			{
				resultCandyScore.fontSize = 28;
				break;
			}
		} // end while
		//======================================== save the score ========================
		
		// save coin
		int thisCoin = int.Parse(resultCoinScore.text);
		// GetInt returns 0 for a missing key, so the first run adds to nothing.
		int haveCoin = PlayerPrefs.GetInt("player_coin");
		haveCoin += thisCoin;
		PlayerPrefs.SetInt("player_coin",haveCoin);

		// save score
		int historyScore = PlayerPrefs.GetInt("player_score");
		int justPlayScore = 0;
		// Only the first comma is removed; AllowThousands lets int.Parse accept any remaining
		// group separators, as in 1,234,567.
		int commaIndex = resultCandyScore.text.IndexOf(',');
		if(commaIndex == -1)
		{
			justPlayScore = int.Parse(resultCandyScore.text, System.Globalization.NumberStyles.AllowThousands);
		}
		else
		{
			justPlayScore = int.Parse(resultCandyScore.text.Remove(commaIndex,1), System.Globalization.NumberStyles.AllowThousands);
		}
		// Strictly greater: equalling the saved best is not a new record.
		if(justPlayScore > historyScore)
		{
			// activate the new High score
			newHighSprite.gameObject.SetActive(true);
			continueButton.gameObject.SetActive(true);
			//save to disk
			PlayerPrefs.SetInt("player_score",justPlayScore);

			// === submit score to playservice ===
			if(PlayerPrefs.HasKey("have_been_logged_id"))
			{
				GooglePlayGames.PlayGamesPlatform.Activate();
				if(Social.localUser.authenticated){
					Social.ReportScore(justPlayScore, "YOUR_LEADERBOARD_ID", success =>{
						Debug.Log("Submit Score authenticated = "+ justPlayScore.ToString());
					});
					Debug.Log("submit score to play service : " + justPlayScore);
				}else{
					Debug.Log("Authentication failed when score submit");
				}
			}
			
		}
		// ==================================================================================
		continueButton.gameObject.SetActive(true);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log(other.gameObject.name);

		// Names are compared exactly. Unity names instantiated objects with a (Clone) suffix,
		// which the later checks include and these two do not.
		if(other.gameObject.name == "coinPrefab")
		{
			scoreCoinCounting++;
			scoreCoinGui.fontSize = 50;
			coinTrailYellow.audio.Play();
			coinTrailYellow.particleSystem.Play();
			Destroy(other.gameObject);
		}

		if(other.gameObject.name == "candyPrefab")
		{
			scoreCandyCounting++;
			scoreCandyGui.fontSize = 50;
			coinTrailRed.audio.Play();
			coinTrailRed.particleSystem.Play();
			Destroy(other.gameObject);
		}

		// Worth 2 candy; it plays the red trail's sound with the blue trail's particles.
		if(other.gameObject.name == "BonusDimond(Clone)")
		{
			scoreCandyCounting += 2;
			scoreCandyGui.fontSize = 50;
			coinTrailRed.audio.Play();
			coinTrailBlue.particleSystem.Play();
			Destroy(other.gameObject);
		}

		// Enemy cars, bombs and boss projectiles share one rule. Without super speed they trigger
		// every crash effect, lower health, shake the car and are destroyed. With it they take no
		// health and are flung away by GodLike.
		if(other.gameObject.name == "Enemy Car(Clone)")
		{

			if(IsSuperSpeedOn == 0)
			{
				// not super speed
				// play crashing particle
				foreach (GameObject crashingParticle in particleCrashings) 
				{
					crashingParticle.particleSystem.Play();
					if(crashingParticle.audio)
					{
						crashingParticle.audio.Play();
					}
				}
				healthBar.value -= Player_HP_Reduce_Step;

				// player vibration
				StartCoroutine(playerCrashingVibration());

				// destroy the enemy
				Destroy(other.gameObject);
			}else{
				// Super GodLIke !!punch
				StartCoroutine(GodLike(other.gameObject));
			}
		}

		if(other.gameObject.name == "BombPrefab(Clone)")
		{
			if(IsSuperSpeedOn == 0)
			{
				// not super speed
				// play crashing particle
				foreach (GameObject crashingParticle in particleCrashings) 
				{
					crashingParticle.particleSystem.Play();
					if(crashingParticle.audio)
					{
						crashingParticle.audio.Play();
					}
				}
				healthBar.value -= Player_HP_Reduce_Step;
				
				// player vibration
				StartCoroutine(playerCrashingVibration());
				
				// destroy the enemy
				Destroy(other.gameObject);
			}else{
				// Super GodLIke !!punch
				StartCoroutine(GodLike(other.gameObject));
			}
		}


		if(other.gameObject.name == "Boss Stuff 1(Clone)")
		{

			if(IsSuperSpeedOn == 0)
			{
				// not super speed
				// play crashing particle
				foreach (GameObject crashingParticle in particleCrashings) 
				{
					crashingParticle.particleSystem.Play();
					if(crashingParticle.audio)
					{
						crashingParticle.audio.Play();
					}
				}
				healthBar.value -= Player_HP_Reduce_Step;
				
				// player vibration
				StartCoroutine(playerCrashingVibration());
				
				// destroy the enemy
				Destroy(other.gameObject);
			}
			else{
				// Super GodLIke !!punch
				StartCoroutine(GodLike(other.gameObject));
			}
		}

		if(other.gameObject.name == "MagnetPrefab(Clone)")
		{
			powerUpMagnetic.particleSystem.Play();
			powerUpMagnetic.audio.Play();
			Destroy(other.gameObject);

			// Adds to any time left, so a pickup with 5 s remaining gives 21, and the running
			// coroutine simply counts longer.
			powerMagneticCountDown += 16;
			if(IsMagneticOn == 0) StartCoroutine(MagneticOn());
		}

		if(other.gameObject.name == "MedikitPrefab(Clone)")
		{
			powerUpCollected.particleSystem.Play();
			powerUpCollected.audio.Play();
			Destroy(other.gameObject);

			StartCoroutine(addHealth());
		}

		if(other.gameObject.name == "SuperSpeedPrefab(Clone)")
		{
			powerUpSuperSpeed.particleSystem.Play();
			powerUpSuperSpeed.audio.Play();
			Destroy(other.gameObject);

			powerSuperSpeedCountDown += 16;
			if(IsSuperSpeedOn == 0) StartCoroutine(SuperSpeedOn());
		}

	}

	/// <summary>
	/// Alternates horizontal velocity between +5 and -5 twice. Each wait is shorter than a frame,
	/// so each change lasts about one frame, and the last line zeroes both axes.
	/// </summary>
	IEnumerator playerCrashingVibration()
	{
		thePlayer.rigidbody2D.velocity = new Vector2(5f,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(-5f,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(5f,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(-5f,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}

	/// <summary>
	/// Adds 0.02 ten times, 0.08 s apart: 0.2 of the bar over 0.8 s.
	/// </summary>
	IEnumerator addHealth()
	{
		int plusHealth = 10;
		int addingHealth = 0;
		while(addingHealth < plusHealth)
		{
			healthBar.value += 0.02f;
			yield return new WaitForSeconds(0.08f);
			addingHealth++;
		}
	}

	IEnumerator GodLike(GameObject theOther)
	{
		// Integer Random.Range gives an x of -5 to 4; y 20 sends the object upward in its own
		// local space, which Translate uses by default.
		Vector3 itemDirection = new Vector3(Random.Range(-5, 5), 20f, 0);



		while(true)
		{
			if(theOther.name == "Enemy Car(Clone)")
			{
				theOther.transform.Translate (itemDirection * 0.2f * Time.deltaTime);
				// Sets, rather than adds to, a rotation of 5.5 × deltaTime degrees, so the car
				// stays almost unrotated.
				theOther.transform.rotation = Quaternion.Euler(0f, 0f, 5.5f * Time.deltaTime);
			}
			else
			{
				theOther.transform.Translate (itemDirection * 0.5f * Time.deltaTime);
			}

			yield return new WaitForSeconds(0.02f);
			// Unity's null check turns true once the object is destroyed, which ends the loop;
			// until then the object moves every 0.02 s.
			if(theOther == null) break;
		} // end while

	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so while super speed doubles timeScale each counted
	/// second passes in half a real second.
	/// </summary>
	IEnumerator MagneticOn()
	{
		IsMagneticOn = 1;
		while(powerMagneticCountDown > 0)
		{
			// adding magnetic ... 
			powerMagneticCountDown--;
			yield return new WaitForSeconds(1);
		}
		IsMagneticOn = 0;

	}

	/// <summary>
	/// Reapplies the base scale; a call during super speed drops the boost for the rest of it.
	/// </summary>
	public void setCurrentTimeScale()
	{
		Time.timeScale = normal_timescale;
	}

	/// <summary>
	/// Raises the base and applies it at once, so 1 + 0.1 gives 1.1. The end of super speed
	/// restores this new base.
	/// </summary>
	public void moreFasterGamePlay(float moreSpeed)
	{
		normal_timescale += moreSpeed;
		Time.timeScale = normal_timescale;
	}

	/// <summary>
	/// With the defaults the scale goes from 1 to 2; after a base of 1.1 it becomes 2.1. When the
	/// countdown ends, the car's linear and angular motion are zeroed and its body is put to sleep
	/// before the base scale and the flag are restored.
	/// </summary>
	IEnumerator SuperSpeedOn()
	{
		// start super speed
		IsSuperSpeedOn = 1;

		// apply times speed
		Time.timeScale = Mathf.Abs(normal_timescale + superspeed_timescale_plus);

		// make player high on the run !!
		thePlayer.rigidbody2D.AddForce(new Vector2(thePlayer.rigidbody2D.velocity.x, 3f));

		// The countdown ticks on scaled time, so at scale 2 sixteen ticks last about 8 real
		// seconds.
		while(powerSuperSpeedCountDown > 0)
		{
			// speed up ... speed up ... 
			powerSuperSpeedCountDown--;
			yield return new WaitForSeconds(1);
		}

		// kill the movement
		thePlayer.rigidbody2D.velocity = Vector3.zero;
		thePlayer.rigidbody2D.angularVelocity = 0;
		thePlayer.rigidbody2D.Sleep();


		// restore game speed
		Time.timeScale = normal_timescale;
		
		// clear flag
		IsSuperSpeedOn = 0;



	}

	public int getCoinScore(){
		return scoreCoinCounting;
	}
	public int getCandyScore(){
		return scoreCandyCounting;
	}

}
