/*
 * Moves the game through eight stages by counting elapsed seconds. Update picks the stage whose
 * time window holds the current count. On the first frame in each window it changes the music
 * track and the road surface. It also sets how many enemies spawn and how often they spawn, the
 * power-up interval, the boss HP step, and sometimes the game speed, on the other controllers'
 * singletons. Each stage refills the levelMonitor slider from zero through a LevelIndicator
 * coroutine. Stage changes only happen while the game is not over and after the countdown reports
 * -1.
 */
using UnityEngine;
using System.Collections;

public class LevelByTiming : MonoBehaviour {
	
	public UISlider levelMonitor;
	
	/// <summary>
	/// One flag per stage: 1 until that stage's setup has run, then 0, so each setup runs once.
	/// </summary>
	private int onceTime_a;
	private int onceTime_b;
	private int onceTime_c;
	private int onceTime_d;
	private int onceTime_e;
	private int onceTime_f;
	private int onceTime_g;
	private int onceTime_h;

	//readonly, max:2900s
	private float time_a;
	private float time_b;
	private float time_c;
	private float time_d;
	private float time_e;
	private float time_f;
	private float time_g;
	private float time_h;

	private float levelTime;
	/// <summary>
	/// Set to 1 when a new stage starts, so a running LevelIndicator stops at its next check; the
	/// coroutine that sees it clears it back to 0.
	/// </summary>
	private int levelbreak;

	private float timeCounting;

	// Use this for initialization
	void Start () {
		
		timeCounting 	= 0;
		
		onceTime_a 		= 1;
		onceTime_b 		= 1;
		onceTime_c 		= 1;
		onceTime_d 		= 1;
		onceTime_e 		= 1;
		onceTime_f 		= 1;
		onceTime_g 		= 1;
		onceTime_h 		= 1;
		
		time_a 			= 30.0f;	//march 3
		time_b 			= 100.0f;	//march 7
		time_c 			= 180.0f;	//march 15
		time_d 			= 290.0f;	//march17
		time_e 			= 410.0f;	//march26
		time_f 			= 530.0f;	//march29
		time_g 			= 650.0f;	//3 dec, island
		time_h 			= 1.0f;		//unbreakable
		
		StartCoroutine( MyTimeCounter() );

	}
	
	/// <summary>
	/// Adds one per second from Start until the game-over flag is 1, so the countdown seconds are
	/// counted too.
	/// </summary>
	private IEnumerator MyTimeCounter() {

		while(true) {
			
			if (PlayerController.Instance.getGameOverFlag()==1) {
				break;
			}
			
			timeCounting++;
			yield return new WaitForSeconds(1);
		}
	}



	/// <summary>
	/// Adds 1/timeCount to the slider each second, so the bar fills in timeCount seconds. For stage
	/// b, timeCount is 100 - 30 = 70, so it adds about 0.0143 per second.
	/// </summary>
	private IEnumerator LevelIndicator(float timeCount) {
		
		float i=0;
		float plusEach = 1/timeCount;
		
		while (i<timeCount) {
			
			levelMonitor.value = levelMonitor.value + plusEach;
			
			yield return new WaitForSeconds(1);
			
			i = i + plusEach;
			
			// This check runs after the one-second wait, so a coroutine replaced by a new stage
			// may still add one more step first.
			if (levelbreak==1) {
				levelbreak=0;
				break;
			}
			
		}
	}


	
	// Update is called once per frame
	void Update () {
		
		int gameOver = PlayerController.Instance.getGameOverFlag();
		
		if (gameOver==0) {
			
			int countdown = PlayerController.Instance.getCountdownSecound();

			// While the countdown is still running, no stage setup happens, even though seconds
			// are already counted.
			if(countdown==-1) {	//done countdown, leve 1
				
				if(timeCounting<time_a) {
				
					// Stage a has no earlier track to stop and does not call reActiveBoss, unlike
					// every later stage.
					if(onceTime_a==1) {
                        
						MusicController.Instance.PlayMusicTrack(1);
                        
						RoadBackground.Instance.setRoadSurface("Roads/road_grass_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(1);
						EnemyGenerator.Instance.setEnemyDuration(6.0f,8.0f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(10.0f,15.0f);
						
						BossController.Instance.setBossHPstep(0.10f);

						levelMonitor.value    = 0.0f;
						levelTime       	  = time_a;
						StartCoroutine(LevelIndicator(levelTime));

						onceTime_a  = 0;
					}
					
				} else if(timeCounting>=time_a && timeCounting<time_b) {
						
					if(onceTime_b==1) {
                        
						MusicController.Instance.StopMusicTrack(1);
						MusicController.Instance.PlayMusicTrack(2);

						RoadBackground.Instance.setRoadSurface("Roads/road_beach_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(2);
						EnemyGenerator.Instance.setEnemyDuration(5.0f,7.0f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(10.0f,15.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.025f);
						
						// Stops the stage-a indicator before the new one starts filling from zero.
						levelbreak = 1;

						levelMonitor.value    = 0.0f;
						
						levelTime             = time_b-time_a;
						StartCoroutine(LevelIndicator(levelTime));

						onceTime_b      	  = 0;
					}
					
				} else if(timeCounting>=time_b && timeCounting<time_c) {
						
					if(onceTime_c==1) {
                        
						MusicController.Instance.StopMusicTrack(2);
						MusicController.Instance.PlayMusicTrack(3);

						RoadBackground.Instance.setRoadSurface("Roads/road_old_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(3);
						EnemyGenerator.Instance.setEnemyDuration(4.5f,6.5f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(9.0f,14.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.0166666666666666666666666666667f);
						
						// Only stages c, e, g and the final stage call moreFasterGamePlay.
						PlayerController.Instance.moreFasterGamePlay(0.2f);

						levelbreak = 1;
						
						levelMonitor.value    = 0.0f;
						
						levelTime             = time_c-time_b;
						StartCoroutine(LevelIndicator(levelTime));

						onceTime_c      	  = 0;
					}
					
				} else if(timeCounting>=time_c && timeCounting<time_d) {
						
					if(onceTime_d==1) {
                        
						MusicController.Instance.StopMusicTrack(3);
						MusicController.Instance.PlayMusicTrack(4);

						RoadBackground.Instance.setRoadSurface("Roads/road_sand_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(4);
						EnemyGenerator.Instance.setEnemyDuration(4.5f,6.5f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(8.0f,13.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.012500f);

						levelbreak = 1;
						
						levelMonitor.value       = 0.0f;
						
						levelTime                = time_d-time_c;
						StartCoroutine(LevelIndicator(levelTime));

						onceTime_d      	     = 0;
					}
					
				} else if(timeCounting>=time_d && timeCounting<time_e) {
						
					if(onceTime_e==1) {
                        
						MusicController.Instance.StopMusicTrack(4);
						MusicController.Instance.PlayMusicTrack(5);

						RoadBackground.Instance.setRoadSurface("Roads/road_rock_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(5);
						EnemyGenerator.Instance.setEnemyDuration(4.5f,6.5f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(7.0f,11.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.02f);

						PlayerController.Instance.moreFasterGamePlay(0.0125f);

						levelbreak = 1;
						
						levelMonitor.value       = 0.0f;
						
						levelTime                = time_e-time_d;
						StartCoroutine(LevelIndicator(levelTime));

						onceTime_e      	     = 0;
					}
					
				} else if(timeCounting>=time_e && timeCounting<time_f) {
						
					if(onceTime_f==1) {
                        
						MusicController.Instance.StopMusicTrack(5);
						MusicController.Instance.PlayMusicTrack(6);

						RoadBackground.Instance.setRoadSurface("Roads/road_land_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(6);
						EnemyGenerator.Instance.setEnemyDuration(4.5f,6.5f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(6.0f,10.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.012500f);

						levelbreak = 1;
						
						levelMonitor.value    = 0.0f;
						
						levelTime             = time_f-time_e;

						StartCoroutine(LevelIndicator(levelTime));

						onceTime_f      	  = 0;
					}
					
				}else if(timeCounting>=time_f && timeCounting<time_g) {

					if(onceTime_g==1) {
						
						MusicController.Instance.StopMusicTrack(6);
						MusicController.Instance.PlayMusicTrack(7);

						// Uses the same road surface as stage f; only the music and spawn settings
						// change.
						RoadBackground.Instance.setRoadSurface("Roads/road_land_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(7);
						EnemyGenerator.Instance.setEnemyDuration(4.5f,6.5f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(5.0f,9.0f);

						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.01f);

						PlayerController.Instance.moreFasterGamePlay(0.0125f);
						
						levelbreak = 1;
						
						levelMonitor.value    = 0.0f;
						
						levelTime             = time_g-time_f;

						StartCoroutine(LevelIndicator(levelTime));
						
						onceTime_g      	  = 0;
					}
					
				} else {

					// Reached once the count is 650 or more, and it is the last stage: nothing
					// later replaces these settings.
					if(onceTime_h==1) {

						MusicController.Instance.StopMusicTrack(7);
						MusicController.Instance.PlayMusicTrack(8);
						
						RoadBackground.Instance.setRoadSurface("Roads/road_racing_high");
						
						EnemyGenerator.Instance.setEnemyOccuringQty(9);
						EnemyGenerator.Instance.setEnemyDuration(4.0f,6.0f);
						
						PowerUpGenerator.Instance.setPowerUpDuration(5.0f,7.0f);
						
						BossController.Instance.reActiveBoss();
						BossController.Instance.setBossHPstep(0.0001f);

						PlayerController.Instance.moreFasterGamePlay(0.1f);

						levelbreak = 1;
						
						levelMonitor.value    = 0.0f;

						// 10000 gives a step of 0.0001 per second, so the bar barely moves in this
						// open-ended stage.
						StartCoroutine(LevelIndicator(10000.0f));
						
						onceTime_h      	  = 0;
					}
					
				}//mod timeCount, etc.
				
			}//done
		}//game over
	}//update()
}//c
