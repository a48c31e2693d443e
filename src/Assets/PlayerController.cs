/*
 * Runs one race for the player. Start loads the chosen car sprite and per-crash damage from
 * PlayerPrefs, then a countdown coroutine shows 3, 2, 1, "Go!!" and only afterwards starts the
 * slow health drain. OnTriggerEnter2D matches touched objects by name to add score, cut health, or
 * start power-up coroutines that share countdown fields with the IsMagneticOn and IsSuperSpeedOn
 * flags. Each frame, Update reads the health bar value to set its colour and blinking. The first
 * frame that value is exactly 0, Update sets gameOverFlag, clears the gameplay layers and runs the
 * score tally that saves coins and the high score.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class PlayerController : MonoBehaviour {
	public Camera mainCamera;
	public UILabel scoreCoinGui;
	public UILabel scoreCandyGui;
	public UILabel countdownGui;
	public UISlider healthBar;
    public UISprite healthBarForeground;
    public UISprite gameOverWindow;
	public UISprite newHighSprite;
	public UILabel resultCoinScore;
	public UILabel resultCandyScore;
	public UILabel percentScore;
    public UI2DSprite thumbOfLevelIndicator;
	public UISprite continueButton;
	public UI2DSprite exitWindow;
	private AudioSource gameOverMusic;
	
	private GameObject thePlayer;
	/// <summary>
	/// Health removed per crash, read from the "last_play_stamina_car" preference in Start; with
	/// 0.25, four crashes empty a full bar.
	/// </summary>
	private float Player_HP_Reduce_Step;
	private GameObject coinTrailYellow,coinTrailRed,coinTrailBlue;
	private GameObject smokeTrail;
	private GameObject[] particleCrashings;
	private GameObject powerUpMagnetic,powerUpCollected,powerUpSuperSpeed;
	/// <summary>
	/// Int flags: 1 while the matching coroutine runs, 0 otherwise; read by Update for particles
	/// and, for magnet, by getMagneticOn.
	/// </summary>
	private int IsMagneticOn = 0;
	private int IsSuperSpeedOn = 0;
	/// <summary>
	/// Seconds left on each power-up; every pickup adds 16, so a pickup during an active effect
	/// extends it instead of starting a second coroutine.
	/// </summary>
	private int powerMagneticCountDown = 0;
	private int powerSuperSpeedCountDown = 0;
	
	private static PlayerController myInstance;
	private int scoreCoinCounting = 0;
	private int scoreCandyCounting = 0;
	/// <summary>
	/// Set to 1 the first frame health reads 0 and never reset here, so the game-over sequence runs
	/// once.
	/// </summary>
	private int gameOverFlag = 0;
	/// <summary>
	/// 1 while a blink coroutine runs, so Update starts at most one at a time.
	/// </summary>
	private int healthbarBlinkFlag = 0;
	
	public float moveSpeed = 5f;
	public float moveSpeedToNitrous = 4f;
	public float moveSpeedFromNitrous = 2f;
	
	/// <summary>
	/// Shows 3, 2, 1, then ends at -1 after "Go!!"; read through getCountdownSecound.
	/// </summary>
	private int countdownSecound = 3;
	/// <summary>
	/// Base Time.timeScale; raised by moreFasterGamePlay and restored when super speed ends.
	/// </summary>
	private float normal_timescale = 1f;
	private float superspeed_timescale_plus = 1f;
	 

	/// <summary>
	/// Looks the component up with FindObjectOfType on first access and caches it; later calls
	/// reuse the cached reference.
	/// </summary>
	public static PlayerController Instance{
		get {
			if( myInstance == null ){
				myInstance = FindObjectOfType( typeof( PlayerController ) ) as PlayerController;
			}
			return myInstance;
		}
	} // Instance()	
	
	public float getCurrentXPositionOfPlayer(){
		return thePlayer.transform.position.x;
	}
	
	public int getCoinScore(){
		return scoreCoinCounting;
	}
	
	public int getCandyScore(){
		return scoreCandyCounting;
	}
	
	/// <summary>
	/// Awake runs before any Start, so these power-up effects are found, drawn on the Foreground
	/// sorting layer and stopped before Update first touches them.
	/// </summary>
	void Awake () {
		//smokeTrail affected
		smokeTrail = GameObject.FindGameObjectWithTag("SmokePlayer");
		smokeTrail.particleSystem.renderer.sortingLayerName = "Foreground";
		smokeTrail.particleSystem.renderer.sortingOrder = 1;
		smokeTrail.particleSystem.Stop();
		
		//power-up affected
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
	void Start () {
		
		gameOverWindow.gameObject.SetActive(false);
		
		// Car sprite name and stamina come from preferences set outside this class; the sprite is
		// loaded from Resources under "Cars/".
		string loadCarSprite = PlayerPrefs.GetString("last_play_index_car");
		float playerStamina = PlayerPrefs.GetFloat("last_play_stamina_car");
		
		Player_HP_Reduce_Step = playerStamina;
		
		thePlayer = GameObject.FindGameObjectWithTag("Player");
        SpriteRenderer mySprite = thePlayer.GetComponent<SpriteRenderer>();
        mySprite.sprite = Resources.Load<Sprite>("Cars/" + loadCarSprite);
		
		thumbOfLevelIndicator.sprite2D = Resources.Load<Sprite>("Cars/" + loadCarSprite);
		
		NGUIUpdateItemBadgeInGame.Instance.updateItemBadge();
		
		//coinEffectsGenerate
		coinTrailYellow = GameObject.FindGameObjectWithTag("CoinTrailYellow");
		coinTrailYellow.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailYellow.particleSystem.renderer.sortingOrder = 1;
		coinTrailYellow.particleSystem.Stop();
		
		coinTrailRed = GameObject.FindGameObjectWithTag("CoinTrailRed");
		coinTrailRed.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailRed.particleSystem.renderer.sortingOrder = 1;
		coinTrailRed.particleSystem.Stop();
		
		coinTrailBlue = GameObject.FindGameObjectWithTag("CoinTrailBlue");
		coinTrailBlue.particleSystem.renderer.sortingLayerName = "Foreground";
		coinTrailBlue.particleSystem.renderer.sortingOrder = 1;
		coinTrailBlue.particleSystem.Stop();
		
		// Crash particles use sorting order 2 so they draw above the order-1 coin and power-up
		// effects on the same layer.
		particleCrashings = GameObject.FindGameObjectsWithTag("ParticleCrashing");
		foreach(GameObject ParticleCrashing in particleCrashings){
			ParticleCrashing.particleSystem.renderer.sortingLayerName = "Foreground";
			ParticleCrashing.particleSystem.renderer.sortingOrder = 2;
			ParticleCrashing.particleSystem.Stop();
		}
		
		// The health drain is started only at the end of countdown, so no health is lost before
		// "Go!!".
		StartCoroutine(countdown());
	}
	
	/// <summary>
	/// Removes 0.005 each second, so a full bar of 1.0 empties in about 200 seconds without crashes
	/// or medikits.
	/// </summary>
	private IEnumerator healthbar_reduce() {
		while(healthBar.value > 0){
			healthBar.value -= 0.005f;
			yield return new WaitForSeconds(1);
		}
		// Forces exactly 0 because Update starts game over only on an exact 0 reading.
		healthBar.value = 0;
	}
	
	private IEnumerator countdown(){
		// The countdown label needs at least two AudioSources: the first is the tick, the second
		// the start sound.
		AudioSource[] countdownSoundSet = countdownGui.GetComponents<AudioSource>();	 
		AudioSource countdownSound = countdownSoundSet[0];
		AudioSource countdownStart = countdownSoundSet[1];
		
		do{
			countdownGui.text = countdownSecound.ToString();
			countdownSecound--;
			countdownSound.Play();
			yield return new WaitForSeconds(1);
		}while(countdownSecound > 0);
		
		countdownGui.text = "Go!!";
		countdownStart.Play();
		smokeTrail.particleSystem.Play();
		// Drops the counter from 0 to -1, so after "Go!!" getCountdownSecound returns a negative
		// value.
		countdownSecound--;
		
		yield return new WaitForSeconds(1);
		countdownGui.text = string.Empty;
		
		StartCoroutine(healthbar_reduce());
	}
	
	public int getCountdownSecound(){
		return countdownSecound;
	}
	
	/// <summary>
	/// superman coroutine, it will be used when player is in immortal mode.(Player use supperspeed powerup)
	/// </summary>
	private IEnumerator GodLike(GameObject theOther) {
		// The int Random.Range excludes its maximum, so the sideways part is -5 to 4 and the
		// object always flies upward at y 20.
		Vector3 itemDirection = new Vector3(UnityEngine.Random.Range(-5,5), 20, 0);
		
		while(true){
			if(theOther.name == "Enemy Car(Clone)"){
				theOther.transform.Translate(itemDirection * 0.2f * Time.deltaTime);
				theOther.transform.rotation = Quaternion.Euler(0, 0, 5.5f*Time.deltaTime);
			}else{
				theOther.transform.Translate(itemDirection * 0.5f * Time.deltaTime);
			}
				
			yield return new WaitForSeconds(0.02f);
			// The loop ends only once the object has been destroyed elsewhere; until then it keeps
			// moving every 0.02 seconds.
			if(theOther == null){
				break;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
	
		Debug.Log(this.gameObject.tag.ToString());
 
		//coin == yellow
		if(other.gameObject.name == "coinPrefab"){
			scoreCoinCounting++;
			// The enlarged font is shrunk back to 30 by Update one point per frame, giving a
			// 20-frame pulse.
			scoreCoinGui.fontSize = 50;
			
			//coinEffect Yellow
			coinTrailYellow.audio.Play();
			coinTrailYellow.particleSystem.Play();
			
			Destroy(other.gameObject); 
		}
		
		//candy == red
		if(other.gameObject.name == "candyPrefab"){
			scoreCandyCounting++;
			scoreCandyGui.fontSize = 50;
			
			//coinEffect Red
			coinTrailRed.audio.Play();
			coinTrailRed.particleSystem.Play();
			
			Destroy(other.gameObject); 
		}
		
		if(other.gameObject.name == "BonusDimond(Clone)"){
			// A diamond adds 2 to the candy score.
			scoreCandyCounting += 2;
			scoreCandyGui.fontSize = 50;

			//coinEffect Blue
			coinTrailRed.audio.Play();
			coinTrailBlue.particleSystem.Play();
			
			Destroy(other.gameObject); 
		}
		
		//enemy == crashing
		if(other.gameObject.name == "Enemy Car(Clone)"){
			
			// Without super speed a hazard plays the crash effects, costs Player_HP_Reduce_Step,
			// shakes the car and is destroyed; with super speed it costs nothing and is flung away
			// by GodLike instead.
			switch(IsSuperSpeedOn){
				case 0:
					foreach(GameObject ParticleCrashing in particleCrashings){
						ParticleCrashing.particleSystem.Play();
						if(ParticleCrashing.audio){
							ParticleCrashing.audio.Play();
						}
					}
					healthBar.value = healthBar.value - Player_HP_Reduce_Step;
					StartCoroutine(playerCrashingVibration());
					Destroy(other.gameObject);
					break;
				case 1:
					StartCoroutine(GodLike(other.gameObject));
					break;
			}
			
		}	

		if(other.gameObject.name == "BombPrefab(Clone)"){
			
			switch(IsSuperSpeedOn){
				case 0:
					foreach(GameObject ParticleCrashing in particleCrashings){
						ParticleCrashing.particleSystem.Play();
						if(ParticleCrashing.audio){
							ParticleCrashing.audio.Play();
						}
					}
					healthBar.value = healthBar.value - Player_HP_Reduce_Step;
					StartCoroutine(playerCrashingVibration());
					Destroy(other.gameObject);
					break;
				case 1:
					StartCoroutine(GodLike(other.gameObject));
					break;				
			}
			
		}
		
		if(other.gameObject.name == "Boss Stuff 1(Clone)"){
			switch (IsSuperSpeedOn){
				case 0:
					foreach(GameObject ParticleCrashing in particleCrashings){
						ParticleCrashing.particleSystem.Play();
						if(ParticleCrashing.audio){
							ParticleCrashing.audio.Play();
						}
					}
					healthBar.value = healthBar.value - Player_HP_Reduce_Step;
					StartCoroutine(playerCrashingVibration());
					Destroy(other.gameObject);
					break;
				case 1:
					StartCoroutine(GodLike(other.gameObject));
					break;					
			}
		}
		
		if(other.gameObject.name == "MagnetPrefab(Clone)"){
			powerUpMagnetic.particleSystem.Play();
			powerUpMagnetic.audio.Play();
			
			// Example: a second magnet picked up with 5 seconds left raises the countdown to 21,
			// and the one running MagneticOn keeps going.
			powerMagneticCountDown+= 16;
			if(IsMagneticOn == 0){
				StartCoroutine(MagneticOn());
			}
			Destroy(other.gameObject);
		}
		
		if(other.gameObject.name == "MedikitPrefab(Clone)"){
			powerUpCollected.particleSystem.Play();
			powerUpCollected.audio.Play();
		
			// Each medikit starts its own addHealth, so several pickups stack.
			StartCoroutine(addHealth());
			
			Destroy(other.gameObject);
		}
		
		if(other.gameObject.name == "SuperSpeedPrefab(Clone)"){
			powerUpSuperSpeed.particleSystem.Play();
			powerUpSuperSpeed.audio.Play();
			
			powerSuperSpeedCountDown+= 16;
			if(IsSuperSpeedOn == 0){
				StartCoroutine(SuperSpeedOn());
			}
			Destroy(other.gameObject);			
		}
		
	}
	
	/// <summary>
	/// add player's healthbar.
	/// </summary>
	/// <returns>healthbar + 0.2</returns>
	private IEnumerator addHealth(){
		// Ten steps of 0.02 every 0.08 seconds add 0.2 over about 0.8 seconds.
		int plusHealth = 10, addingHealth = 0;
		while(addingHealth < plusHealth){
			healthBar.value += 0.02f;
			yield return new WaitForSeconds(0.08f);
			addingHealth++;
		}
	}
	
	/// <summary>
	/// Openning the magnetic powerup.
	/// </summary>
	/// <returns>Magnetic is on.</returns>
	private IEnumerator MagneticOn(){
		IsMagneticOn = 1;
		
		// Counts down once per second; because pickups add to the same field, the loop runs longer
		// when more arrive.
		while(powerMagneticCountDown > 0){
			powerMagneticCountDown--;
			yield return new WaitForSeconds(1f);
		}
		
		IsMagneticOn = 0;
	}
	
	public void setCurrentTimeScale(){
		Time.timeScale = normal_timescale;
	}
	/// <summary>
	/// Increases add up: from 1, two calls with 0.1 leave the base scale at 1.2.
	/// </summary>
	public void moreFasterGamePlay(float moreSpeed){
		normal_timescale += moreSpeed;
		Time.timeScale = normal_timescale;
	}
	/// <summary>
	/// race car speed become faster.
	/// </summary>
	/// <returns>superSpeedOn</returns>
	private IEnumerator SuperSpeedOn(){
		IsSuperSpeedOn = 1;
		// Adds 1 to the current base scale, so a base of 1.2 runs at 2.2 during super speed.
		Time.timeScale = Mathf.Abs(normal_timescale + superspeed_timescale_plus);
		thePlayer.rigidbody2D.AddForce(new Vector2(thePlayer.rigidbody2D.velocity.x, 3));
		while(powerSuperSpeedCountDown > 0){
			powerSuperSpeedCountDown--;
			yield return new WaitForSeconds(1);
		}
		
		// At the end the car's motion is cleared and the base scale restored, including any raise
		// made while super speed ran.
		thePlayer.rigidbody2D.velocity = Vector3.zero;
		thePlayer.rigidbody2D.angularVelocity = 0;
		thePlayer.rigidbody2D.Sleep();
		Time.timeScale = normal_timescale;
		IsSuperSpeedOn = 0;			
	}
	
	/// <summary>
	/// magnetic is on, return 1; other wise return 0.
	/// </summary>
	/// <returns>magnetic state</returns>
	public int getMagneticOn(){
		return IsMagneticOn;
	}
	
	private GameObject[] FindGameObjectsWithLayer (int layer) {
		GameObject[] goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		List<GameObject> goList = new List<GameObject>();
		for (int i = 0; i < goArray.Length; i++) {
			if (goArray[i].layer == layer){
				goList.Add(goArray[i]);
			}
		}
		// Returns null, not an empty array, when no object is on the layer, so callers must check
		// before iterating.
		if (goList.Count == 0) {
			return null;
		}
		return goList.ToArray();
	}
	
	private void DestroyGameObjects(GameObject[] Objects){
		foreach(GameObject o in Objects){
			if(o!=null){
				Destroy(o);
			}
		}
	}
	
	private void FindGameObjectByLayerAndDestroy(int layer){
		// FindObjectsOfType scans only active objects; Destroy takes effect at the end of the
		// frame.
		GameObject[] goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		List<GameObject> goList = new List<GameObject>();
		for (int i = 0; i < goArray.Length; i++) {
			if (goArray[i].layer == layer){
				goList.Add(goArray[i]);
			}
		}
		if (goList.Count > 0) {
			GameObject[] Objects = goList.ToArray();
			foreach(GameObject o in Objects){
				if(o!=null){
					Destroy(o);
				}
			}
		}
	}
	
	private IEnumerator scoreAnimation () {
		
		percentScore.text = string.Empty;
		resultCoinScore.text = string.Empty;
		resultCandyScore.text = string.Empty;
		continueButton.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		resultCandyScore.text = scoreCandyCounting.ToString();
		
		yield return new WaitForSeconds(0.5f);
		resultCoinScore.text = scoreCoinCounting.ToString();
		
		float scoreCoin_float = scoreCoinCounting;
		// One percent per ten coins: 45 coins give 4.5.
		float thePercent = scoreCoin_float / 10;
		yield return new WaitForSeconds(1f);
		percentScore.text = thePercent.ToString();
		
		// Bonus is candy times that percent, truncated: 200 candy at 4.5 percent gives 9.
		float AddMoreScore_float = scoreCandyCounting * (thePercent / 100);
		int AddMoreScore = (int)AddMoreScore_float;
		yield return new WaitForSeconds(1f);
		
		int AddMoreScore_Original = AddMoreScore;
		int thisIncrease = 0;
		
		// Step size depends on how much is left: below 100 by 1, below 300 by 10, below 600 by 50,
		// below 1000 by 100, else by 1000; a bonus of 250 goes 16 steps of 10 down to 90, then 90
		// steps of 1.
		while(AddMoreScore > 0){
			if(AddMoreScore < 100) { 
				AddMoreScore--; 
				thisIncrease++;
			} else if(AddMoreScore < 300) { 
				AddMoreScore-=10; 
				thisIncrease+=10; 
			} else if (AddMoreScore < 600) { 
				AddMoreScore-=50;
				thisIncrease+=50; 
			} else if (AddMoreScore < 1000) {
				AddMoreScore-=100; 
				thisIncrease+=100; 
			} else {
				AddMoreScore-=1000; 
				thisIncrease+=1000; 
			}
			
			resultCandyScore.text = (scoreCandyCounting+thisIncrease).ToString("#,#");
			// The font shrinks one point per step to 22, then jumps back to 28, making the number
			// pulse while it counts.
			if(resultCandyScore.fontSize > 22){
				resultCandyScore.fontSize--;	
			}else{
				resultCandyScore.fontSize = 28;
			}
			
			yield return new WaitForSeconds(0.01f);
			// Stops once the counted amount reaches the bonus; a bonus of 0 skips the loop
			// entirely.
			if(thisIncrease >= AddMoreScore_Original) {
				resultCandyScore.fontSize = 28;
				break;
			}
		}
		
		
		//add player's coin and score
		int thisCoin = 0;
		// Coins are read back from the label, which holds scoreCoinCounting, and added to the
		// saved "player_coin" total.
		thisCoin = int.Parse(resultCoinScore.text);
		int haveCoin = PlayerPrefs.GetInt("player_coin");		//call getter method
		haveCoin += thisCoin;
		PlayerPrefs.SetInt("player_coin",haveCoin);				//call setter method
		
		int historyScore = PlayerPrefs.GetInt("player_score");
		int justPlayScore = 0;
		// The label was formatted with group separators, so the first comma is removed and
		// AllowThousands accepts any remaining ones.
		int commaIndex = resultCandyScore.text.IndexOf(',');
		if( commaIndex == -1){
			justPlayScore = int.Parse(resultCandyScore.text, System.Globalization.NumberStyles.AllowThousands);
		}else{
			justPlayScore = int.Parse(resultCandyScore.text.Remove(commaIndex,1), System.Globalization.NumberStyles.AllowThousands);
		}
		// Only a score above the stored "player_score" is saved, shows the new-high sprite and is
		// sent to the leaderboard.
		if(justPlayScore > historyScore){
			newHighSprite.gameObject.SetActive(true);
			continueButton.gameObject.SetActive(true);
			PlayerPrefs.SetInt("player_score",justPlayScore);
			// The score is reported only when the "have_been_logged_id" key exists and the local
			// user is already authenticated; otherwise it is just logged.
			if(PlayerPrefs.HasKey("have_been_logged_id")){
				GooglePlayGames.PlayGamesPlatform.Activate();
				if(Social.localUser.authenticated){
					//report score to Google Play Game Service
					Social.ReportScore(justPlayScore, "YOUR_LEADERBOARD_ID", (bool success) => {
						Debug.Log("Submit Score authenticated = "+justPlayScore.ToString());
					});
					Debug.Log("submit score to play service : " + justPlayScore.ToString());
				}else{
					Debug.Log("Authentication failed when score submit");
				}
			}
		}
		
		// The continue button appears only after the tally and saving finish, whether or not there
		// is a new high score.
		continueButton.gameObject.SetActive(true);		
	}
	
	public int getGameOverFlag(){
		return gameOverFlag;
	}
	
	private IEnumerator gameOver_DestroyLayers() {
		// A second sweep two seconds after game over removes objects on these layers that remain
		// after the first sweep in Update.
		yield return new WaitForSeconds(2);
		FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("enemylayer"));
		FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("gameitem"));
		FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("poweruplayer"));
		FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("bonuslayer"));
	}
	
	private IEnumerator healthBarForegroundBlink(){
		while(true){
			healthBarForeground.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			
			healthBarForeground.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			
			// Checked after each on-off cycle: above 0.3 the blink stops and the flag is cleared
			// so it can restart later; at exactly 0 it stops but the flag stays set.
			if(healthBar.value > 0.3){
				healthBarForeground.gameObject.SetActive(true);
				healthbarBlinkFlag = 0;
				break;
			}else if(healthBar.value == 0){
				healthBarForeground.gameObject.SetActive(true);
				break;
			}
		}	
	}
	
	void Update (){

		// At exactly 0.3 the bar turns red, but blinking starts only below 0.3.
		if(healthBar.value > 0.3){
		 	healthBarForeground.spriteName = "Bar_green";
		}else if(healthBar.value <= 0.3){
			healthBarForeground.spriteName = "Bar_red";
		}		
		
		if(healthBar.value < 0.3 && healthbarBlinkFlag == 0){
			StartCoroutine(healthBarForegroundBlink());
			healthbarBlinkFlag = 1;
		}

		// Health drain and medikits change the bar, and this branch fires on the first frame it
		// reads exactly 0.
		if(healthBar.value == 0 && gameOverFlag == 0) {
			
			gameOverFlag = 1;
			
			powerUpSuperSpeed.particleSystem.Stop();
			powerUpCollected.particleSystem.Stop();
			powerUpMagnetic.particleSystem.Stop();
			
			FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("enemylayer"));
			FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("gameitem"));
			FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("poweruplayer"));
			FindGameObjectByLayerAndDestroy(LayerMask.NameToLayer("bonuslayer"));
			
			smokeTrail.particleSystem.Stop();
			
			gameOverWindow.gameObject.SetActive(true);
			
			MusicController.Instance.StopAllMusic();
			
			gameOverMusic = gameOverWindow.gameObject.GetComponent<AudioSource>();
			gameOverMusic.Play();
			
			StartCoroutine(gameOver_DestroyLayers());
			
			StartCoroutine(scoreAnimation());
		}
		
		// Power-up particles follow the flags every frame only while the game runs; after game
		// over they stay stopped.
		if(gameOverFlag == 0){
			if(IsMagneticOn == 1){
				powerUpMagnetic.particleSystem.Play();
			}else if(IsMagneticOn == 0){
				powerUpMagnetic.particleSystem.Stop();
			}
			
			if(IsSuperSpeedOn == 1){
				powerUpSuperSpeed.particleSystem.Play();
			}else if(IsSuperSpeedOn == 0){
				powerUpSuperSpeed.particleSystem.Stop();
			}
		}
		scoreCoinGui.text = scoreCoinCounting.ToString();
		scoreCandyGui.text = scoreCandyCounting.ToString();
		
		// Shrinks the enlarged score fonts back toward 30, one point per frame.
		if(scoreCandyGui.fontSize > 30){
			scoreCandyGui.fontSize--;
		}
		if(scoreCoinGui.fontSize > 30){
			scoreCoinGui.fontSize--;
		}
		
		// Escape saves the current time scale under "currentTimeScale", sets the camera culling
		// mask, freezes time and shows the exit window.
		if(Input.GetKeyDown(KeyCode.Escape)){
			PlayerPrefs.SetFloat("currentTimeScale",Time.timeScale);
			mainCamera.cullingMask = -15361;
			Time.timeScale = 0f;
			exitWindow.gameObject.SetActive(true);
		}
		
	}
	public void theInputToMoving(Transform button){

	}
	
	public void theInputStop(Transform button){
	}
	
	void FixedUpdate (){
	}

	private IEnumerator playerCrashingVibration(){
		// Alternates horizontal velocity between 5 and -5; waits this short resume on later
		// frames, so each push lasts about one frame before motion is zeroed.
		thePlayer.rigidbody2D.velocity = new Vector2(5,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(-5,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(5,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = new Vector2(-5,thePlayer.rigidbody2D.velocity.y);
		yield return new WaitForSeconds(0.0005f);
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}

	
	private IEnumerator pauseXSecounds(float secounds, string nextAction){
		yield return new WaitForSeconds(secounds);
	}
	
	private IEnumerator waitAndStopMoving(float secounds){
		yield return new WaitForSeconds(secounds);
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}
	
	private void stopMoving(){
		thePlayer.rigidbody2D.velocity = Vector3.zero;
	}
}
