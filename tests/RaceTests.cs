using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play {
	/// <summary>
	/// Only active objects with exactly this name are counted, so a clone's "(Clone)" must be part
	/// of it.
	/// </summary>
	static int Clones(string name) { return Host.Active().Count(g => g.name == name); }

	[Fact]
	public void FirstRaceShowsInstructionsThenCountsDown() {
		Race(instructionsSeen: false);
		Assert.True(Shown("InstructionWindow"));
		Assert.Equal(0, Time.timeScale);
		// With time at 0 behind the instructions, two seconds pass and the countdown still reads
		// 3.
		Run("wait 2");
		Assert.Equal("3", Text("Countdown"));
		Run("click Play-Icon");
		Assert.True(Shown("Pause-Icon"));
		Assert.False(Shown("InstructionWindow"));
		Run("wait 0.5");
		// After resuming, each number holds about a second: 3, 2, 1, Go!!, then an empty label.
		Assert.Equal("3", Text("Countdown"));
		Run("wait 1");
		Assert.Equal("2", Text("Countdown"));
		Run("wait 1");
		Assert.Equal("1", Text("Countdown"));
		Run("wait 1");
		Assert.Equal("Go!!", Text("Countdown"));
		Run("wait 1");
		Assert.Equal("", Text("Countdown"));
		Assert.Equal("car_01", Car.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("car_01", Get<UI2DSprite>("ThumbOfLevelIndicator").sprite2D.name);
		Assert.Equal("2", Text("HP-Badge"));
		Run("click Pause-Icon");
		Assert.Equal(0, Time.timeScale);
		Run("click Instruction-Continue");
		Assert.Equal(1, Time.timeScale);
		// On reload the instructions are already marked seen, so the race starts running at full
		// time.
		Application.LoadLevel(1);
		Run("wait 0.1");
		Assert.False(Shown("InstructionWindow"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ArrowsAndNitrousSteerTheCar() {
		Race();
		Run("press Right-Arrow", "wait 2");
		// Two seconds of steering pin x near 4.8 or -4.8, the edges the car cannot pass.
		Assert.InRange(Car.transform.position.x, 4.7f, 4.85f);
		Assert.True(Car.transform.localEulerAngles.z < -90);
		Run("release Right-Arrow", "press Left-Arrow", "wait 0.5");
		Assert.InRange(Car.transform.position.x, 2, 2.4f);
		Run("release Left-Arrow", "wait 0.5");
		// Releasing the arrow stops sideways movement at once.
		Assert.InRange(Car.transform.position.x, 2, 2.4f);
		Run("press Left-Arrow", "wait 2", "release Left-Arrow");
		Assert.InRange(Car.transform.position.x, -4.85f, -4.7f);
		Run("press Nitrous-Icon", "release Nitrous-Icon", "wait 2");
		Assert.True(Car.transform.position.y > 2);
		// a second boost while the first settles is not cut short by the first one's stop
		Run("wait 0.5", "press Nitrous-Icon", "release Nitrous-Icon", "wait 0.5");
		Assert.True(Car.rigidbody2D.velocity.y > 0);
		Run("wait 18");
		// Eighteen seconds after the boosts the car has come back down to rest near y -4.
		Assert.InRange(Car.transform.position.y, -4.05f, -4);
		Assert.Equal(0, Car.rigidbody2D.velocity.y);

		Get<inputManager>("InputManager").useTouch = true;
		Vector3 right = Game.Find("Right-Arrow").transform.position;
		float x = Car.transform.position.x;
		Host.touches = new[] { new Touch { position = right, phase = TouchPhase.Began } };
		Run("wait 0.5");
		Host.touches = new[] { new Touch { position = right, phase = TouchPhase.Ended } };
		Run("wait 0.5");
		Host.touches = new Touch[0];
		Assert.InRange(Car.transform.position.x - x, 2.4f, 2.6f);

		// two fingers: one holds the right arrow, the other taps nitrous; each meets its own button, and lifting both stops the car
		float y = Car.transform.position.y;
		Host.touches = new[] { new Touch { fingerId = 0, position = right, phase = TouchPhase.Began }, new Touch { fingerId = 2, position = Game.Find("Nitrous-Icon").transform.position, phase = TouchPhase.Began } };
		// One frame is run so each finger's Began is seen before its phase changes.
		Host.Frame();
		Host.touches[0].phase = Host.touches[1].phase = TouchPhase.Stationary;
		Run("wait 0.3");
		Host.touches[0].phase = Host.touches[1].phase = TouchPhase.Ended;
		Host.Frame();
		Host.touches = new Touch[0];
		x = Car.transform.position.x;
		Run("wait 0.3");
		Assert.Equal(x, Car.transform.position.x);
		Assert.True(Car.transform.position.y > y + 0.1f);
	}

	[Fact]
	public void EachLevelChangesMusicRoadEnemiesAndSpeed() {
		// No crash damage, and health refilled every 10 s, keeps the car alive through all eight
		// levels.
		Race(damage: 0);
		UISlider health = Get<UISlider>("HealthBar");
		AudioSource[] music = Game.Find("MusicController").GetComponents<AudioSource>();
		// Seconds of race time at which each level is checked; levels 6 and 7 share the land road.
		float[] at = { 5, 45, 120, 200, 310, 430, 560, 700 };
		string[] roads = { "grass", "beach", "old", "sand", "rock", "land", "land", "racing" };
		int[] enemies = { 1, 2, 3, 4, 5, 6, 7, 9 };
		float[] speed = { 1, 1, 1.2f, 1.2f, 1.2125f, 1.2125f, 1.225f, 1.325f };
		for (int level = 0; level < at.Length; level++) {
			while (Time.time < at[level]) {
				Run("wait 10");
				health.value = 1;
			}
			Assert.Equal(level, music.ToList().FindIndex(m => m.isPlaying));
			Assert.Single(music, m => m.isPlaying);
			Assert.Equal("road_" + roads[level] + "_high", Game.Find("RoadBackground").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(enemies[level], EnemyGenerator.Instance.occuringQty);
			// The time scale is set again here so it holds the level's speed and not a paused or
			// boosted value.
			PlayerController.Instance.setCurrentTimeScale();
			Assert.Equal(speed[level], Time.timeScale, 4);
			Assert.InRange(Value("LevelMonitor"), 0.0001f, 0.5f);
		}
	}

	[Fact]
	public void RoadScrollsAndStaysBounded() {
		Race(damage: 0);
		Run("wait 4");
		float tile = Host.Active().First(g => g.name == "Road(Clone)").transform.position.y;
		float background = Game.Find("RoadBackground").transform.position.y;
		Run("wait 0.2");
		Assert.True(Host.Active().First(g => g.name == "Road(Clone)").transform.position.y < tile);
		Assert.NotEqual(background, Game.Find("RoadBackground").transform.position.y);
		for (int i = 0; i < 12; i++) {
			Run("wait 5");
			// Over a minute the tiles and sets stay bounded, so pieces left behind are removed as
			// new ones appear.
			Assert.InRange(Clones("Road(Clone)"), 10, 20);
			Assert.InRange(Clones("RoadSet(Clone)"), 1, 5);
		}
	}

	[Fact]
	public void EscapeStopsTheRaceUntilExitNo() {
		Race();
		Run("wait 1", "key Escape", "wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("ExitWindow"));
		// Escape narrows the camera's mask; Exit_No puts it back to -1, every layer.
		Assert.Equal(-15361, Camera.main.cullingMask);
		// The countdown stopped at 2 while the window was open for two seconds.
		Assert.Equal("2", Text("Countdown"));
		Run("click Exit_No", "wait 1");
		Assert.False(Shown("ExitWindow"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, Camera.main.cullingMask);
		Assert.Equal("1", Text("Countdown"));
		Run("key Escape", "click Exit_Yes");
		Assert.True(Host.quit);
	}
}
