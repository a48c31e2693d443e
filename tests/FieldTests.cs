using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the race's pickups, enemies, power-ups, supplies and boss, met through the scene's own prefabs and physics
public class FieldTests : Play {
	static int Count(string name) { return Host.Active().Count(g => g.name == name); }
	static GameObject PowerUp(int index) { return PowerUpGenerator.Instance.PowerUpPrefab[index]; }
	static int Candy { get { return PlayerController.Instance.getCandyScore(); } }

	// the objects that are about while waiting
	static HashSet<GameObject> Appearing(float seconds) {
		var seen = new HashSet<GameObject>();
		for (int i = 0; i < seconds * 60; i++) {
			Host.Frame();
			seen.UnionWith(Host.Active());
		}
		return seen;
	}

	// the biggest value seen while waiting
	static float Most(System.Func<float> value, float seconds) {
		float most = value();
		for (int i = 0; i < seconds * 60; i++) {
			Host.Frame();
			most = System.Math.Max(most, value());
		}
		return most;
	}

	[Fact]
	public void CandyAndCoinSetsFallAndAreCollected() {
		Race(damage: 0);
		GameObject candySet = Place(Sets.candySets[2], 0, 3), coinSet = Place(Sets.coinsSets[0], 0, 8), passing = Place(Sets.coinsSets[1], 3, 3);
		Assert.True(Most(() => Get<UILabel>("CandyScore").fontSize, 1.9f) > 40);
		Assert.Equal(5, Candy);
		Assert.Equal(5, PlayerController.Instance.getCoinScore());
		Assert.Equal("5", Text("CandyScore"));
		Assert.Equal(30, Get<UILabel>("CandyScore").fontSize);
		Assert.True(candySet == null && coinSet == null);
		Run("wait 1.5");
		Assert.True(passing == null);
		Assert.Equal(5, PlayerController.Instance.getCoinScore());
		Assert.DoesNotContain(Appearing(1.3f), g => g.name.StartsWith("CandySet"));
		Assert.Contains(Appearing(1), g => g.name.StartsWith("CandySet"));
		Assert.Contains(Appearing(6.5f), g => g.name.StartsWith("CoinSet"));
	}

	[Fact]
	public void EnemiesBlinkDriveCrashOrBurstIntoDiamonds() {
		Race();
		GameObject passing = Place(EnemyGenerator.Instance.enemyPrefab, -3, -4);
		GameObject enemy = Place(EnemyGenerator.Instance.enemyPrefab, 0, 1);
		Run("wait 0.1");
		Assert.True(enemy == null);
		Assert.Equal(2 / 3f, Value("HealthBar"), 3);
		Assert.True(Game.Find("ParticleCrashing").particleSystem.isPlaying);
		GameObject notice = passing.transform.FindChild("NotificationEnemy").gameObject;
		var blinks = new List<bool>();
		Run("wait 0.15");
		for (int i = 0; i < 8; i++) {
			blinks.Add(notice.activeInHierarchy);
			Run("wait 0.5");
		}
		Assert.Equal(new[] { true, false, true, false, true, false, true, false }, blinks);
		Assert.Equal(Car.transform.position.x, EnemyGenerator.Instance.xPositions[6]);
		Run("wait 1.1");
		Assert.True(passing == null);
		Assert.Equal(11, Count("BonusDimond(Clone)"));
		Run("wait 2");
		Assert.Equal(0, Count("BonusDimond(Clone)"));
		Assert.Equal(22, Candy);
		Assert.Contains(Appearing(2), g => g.name == "Enemy Car(Clone)");
		GameObject[] lanes = Enumerable.Range(0, 8).Select(i => Place(EnemyGenerator.Instance.enemyPrefab, 4, 12 + 3 * i)).ToArray();
		// a braking car spins 15 degrees a frame, by one brake at a time
		float[] angles = new float[lanes.Length];
		float turn = 0;
		for (int frame = 0; frame < 4.8f * 60; frame++) {
			Host.Frame();
			for (int i = 0; i < lanes.Length; i++) {
				turn = System.Math.Max(turn, lanes[i].transform.localEulerAngles.z - angles[i]);
				angles[i] = lanes[i].transform.localEulerAngles.z;
			}
		}
		Assert.Equal(15, turn);
		Assert.Contains(lanes, e => e.rigidbody2D.velocity.y == -15 && e.transform.localEulerAngles.z == 0);
		Assert.Contains(lanes, e => e.rigidbody2D.velocity.y > -15 && e.transform.localEulerAngles.z > 0);
	}

	[Fact]
	public void PowerUpsTakeEffectWhenTheCarMeetsThem() {
		Race(damage: 0.1f);
		Place(PowerUp(3), 0, 0);
		Run("wait 0.1");
		Assert.Equal(0.9f, Value("HealthBar"), 3);
		Get<UISlider>("HealthBar").value = 0.5f;
		Place(PowerUp(1), 0, 0);
		Run("wait 1");
		Assert.Equal(0.7f, Value("HealthBar"), 3);
		Place(PowerUp(0), 0, 0);
		Run("wait 0.1");
		Assert.True(Game.Find("PowerUpMagnetic").particleSystem.isPlaying);
		Place(Sets.coinsSets[1], 3, 3);
		Run("wait 1.5");
		Assert.Equal(5, PlayerController.Instance.getCoinScore());
		Place(PowerUp(2), 0, 0);
		Run("wait 0.1");
		Assert.Equal(2, Time.timeScale);
		GameObject enemy = Place(EnemyGenerator.Instance.enemyPrefab, 0, 1);
		float y = enemy.transform.position.y;
		Run("wait 0.5");
		Assert.True(enemy != null && enemy.transform.position.y > y + 1);
		Assert.Equal(0.7f, Value("HealthBar"), 3);
		HashSet<GameObject> dropped = Appearing(8);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(dropped.Count(g => g.name.EndsWith("Prefab(Clone)")), 2, 3);
	}

	[Fact]
	public void SuppliesDropTheirPowerUpOnTheCarWhileAnyAreLeft() {
		Race();
		Get<UISlider>("HealthBar").value = 0.5f;
		Run("click supply_hp", "wait 1");
		Assert.Equal("1", Text("HP-Badge"));
		Assert.Equal(0.7f, Value("HealthBar"), 3);
		Run("click supply_hp", "wait 1", "click supply_hp", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("supply_hp"));
		Assert.Equal(0.4f, Get<UISprite>("supply_hp").color.a);
		Assert.Equal(0.9f, Value("HealthBar"), 3);
		Run("click supply_superspeed", "wait 0.1", "click supply_magnetic", "wait 0.1");
		Assert.Equal(2, Time.timeScale);
		Assert.Equal(1, PlayerController.Instance.getMagneticOn());
		Assert.Equal("1", Text("Magnetic-Badge"));
	}

	[Fact]
	public void TheBossComesFollowsDropsStuffAndLeavesTillTheNextLevel() {
		Race(damage: 0.01f);
		GameObject boss = Game.Find("Boss");
		Run("wait 10.2");
		Assert.False(Shown("BossHealthBar"));
		Assert.Equal(-11, boss.transform.position.y);
		Run("wait 0.5");
		Assert.True(Shown("BossHealthBar"));
		Assert.True(boss.transform.position.y > -11);
		Run("press Left-Arrow", "wait 0.5", "release Left-Arrow");
		Assert.Contains(Appearing(5), g => g.name == "Boss Stuff 1(Clone)");
		Assert.InRange(boss.transform.position.x - Car.transform.position.x, -0.3f, 0.3f);
		Assert.True(Value("HealthBar") < 1 - 0.005f * 12);
		float bar = Value("BossHealthBar");
		Run("wait 2");
		Assert.Equal(bar - 0.2f, Value("BossHealthBar"), 3);
		Run("wait 8");
		Assert.False(Shown("BossHealthBar"));
		Run("wait 4");
		Assert.Equal(-11, boss.transform.position.y);
		while (Time.time < 42) Run("wait 1");
		Assert.True(Shown("BossHealthBar"));
		Assert.True(boss.transform.position.y > -11);
	}
}
