using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameOverTests : Play {
	static int Layer(string name) { return Host.Active().Count(g => g.layer == LayerMask.NameToLayer(name)); }

	[Fact]
	public void LeaderboardSignsInAndReportsTheSavedBest() {
		string printed = Printed(() => Run("click Leaderboard"));
		Assert.Contains("Authentication successful", printed);
		Assert.Contains("YOUR_LEADERBOARD_ID: " + Social.localUser.userName + " 0", printed);
		PlayerPrefs.SetInt("player_score", 7);
		Assert.Contains("YOUR_LEADERBOARD_ID: " + Social.localUser.userName + " 7", Printed(() => Run("click Leaderboard")));
	}

	[Fact]
	public void HealthRunsOutAndTheScoreIsBankedAndReported() {
		Run("click Leaderboard");
		Race(damage: 1);
		for (int i = 0; i < 10; i++) Place(Sets.candySets[2], 0, 3);
		for (int i = 0; i < 4; i++) Place(Sets.coinsSets[i], 0, 3);
		Run("wait 4.5");
		Assert.Equal(50, PlayerController.Instance.getCandyScore());
		Assert.Equal(20, PlayerController.Instance.getCoinScore());
		float health = Value("HealthBar");
		Run("wait 2");
		Assert.Equal(health - 0.01f, Value("HealthBar"), 3);
		Get<UISlider>("HealthBar").value = 0.25f;
		Run("wait 0.1");
		Assert.Equal("Bar_red", Get<UISprite>("HealthBarForeground").spriteName);
		bool shown = Shown("HealthBarForeground");
		Run("wait 0.2");
		Assert.NotEqual(shown, Shown("HealthBarForeground"));

		Place(PowerUpGenerator.Instance.PowerUpPrefab[3], 0, 0);
		Run("wait 0.1");
		Assert.Equal(0, Layer("enemylayer") + Layer("gameitem") + Layer("poweruplayer") + Layer("bonuslayer"));
		Assert.DoesNotContain(Game.Find("MusicController").GetComponents<AudioSource>(), a => a.isPlaying);
		Assert.True(Get<AudioSource>("GameOverWindow").isPlaying);
		Assert.False(Shown("Continue"));
		Run("wait 0.5");
		Assert.Equal("50", Text("ResultCandy"));
		Run("wait 1.5");
		Assert.Equal("20", Text("ResultCoin"));
		Assert.Equal("2", Text("Percent"));
		Run("wait 1");
		Assert.Equal("51", Text("ResultCandy"));
		Assert.True(Shown("NewHigh") && Shown("Continue"));
		Assert.Equal(820, PlayerPrefs.GetInt("player_coin"));
		Assert.Equal(51, PlayerPrefs.GetInt("player_score"));
		Assert.Contains("YOUR_LEADERBOARD_ID: " + Social.localUser.userName + " 51", Printed(Social.ShowLeaderboardUI));

		AudioSource music = Get<AudioSource>("GameOverWindow");
		Run("click Continue", "wait 0.1");
		Assert.False(music.isPlaying);
		Assert.Equal(2, Host.scene);
		Assert.Equal("820", Text("Coins"));
		Assert.Equal("51", Text("Score"));
	}

	[Fact]
	public void ABigBonusIsCountedUpAndSaved() {
		Race(damage: 1);
		// a long game's score, set on the car's controller: a million candy and 100 coins make a bonus of 100,000
		typeof(PlayerController).GetField("scoreCandyCounting", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlayerController.Instance, 1000000);
		typeof(PlayerController).GetField("scoreCoinCounting", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlayerController.Instance, 100);
		Place(PowerUpGenerator.Instance.PowerUpPrefab[3], 0, 0);
		Run("wait 6");
		Assert.Equal("1,100,000", Text("ResultCandy"));
		Assert.Equal(1100000, PlayerPrefs.GetInt("player_score"));
		Assert.True(Shown("Continue"));
	}

	[Fact]
	public void NoCoinsMeansNoBonus() {
		Race(damage: 1);
		Place(Sets.candySets[0], 0, 3);
		Run("wait 4.5");
		Place(PowerUpGenerator.Instance.PowerUpPrefab[3], 0, 0);
		Run("wait 4");
		Assert.Equal("3", Text("ResultCandy"));
		Assert.Equal(3, PlayerPrefs.GetInt("player_score"));
	}
}
