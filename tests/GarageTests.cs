using System.Globalization;
using UnityEngine;
using Xunit;

public class GarageTests : Play {
	/// <summary>
	/// Start loads the garage; the short wait lets its scene set up before the labels are read.
	/// </summary>
	void Garage() { Run("click Start", "wait 0.1"); }

	[Fact]
	public void FirstRunOwnsCar01AndBrowsesTheNineCars() {
		Garage();
		Assert.Equal("800", Text("Coins"));
		Assert.Equal("0", Text("Score"));
		Assert.Equal("Ready to Use", Text("Price"));
		Assert.False(Shown("BuyCar"));
		Assert.Equal(new[] { "2", "2", "2" }, new[] { Text("HP-Badge"), Text("SuperSpeed-Badge"), Text("Magnetic-Badge") });
		Run("click Car-Right", "wait 1");
		Assert.Equal("car_02", Get<UI2DSprite>("SelectedCar").sprite2D.name);
		Assert.Equal("1,000", Text("Price"));
		Assert.True(Shown("BuyCar"));
		Assert.Equal(0.35f, Value("Stamina"));
		// Two clicks left from car_02 stop at car_01, so the list does not wrap at the first car.
		Run("click Car-Left", "click Car-Left", "wait 1");
		Assert.Equal("car_01", Get<UI2DSprite>("SelectedCar").sprite2D.name);
		Assert.Equal(0.2f, Value("Stamina"));
		// Ten clicks right from car_01 would pass car_11; landing on car_09 shows the list stops
		// at the last car.
		for (int i = 0; i < 10; i++) Run("click Car-Right");
		Assert.Equal("car_09", Get<UI2DSprite>("SelectedCar").sprite2D.name);
		Assert.Equal("50,000", Text("Price"));
	}

	[Fact]
	public void BuyingACarCountsTheCoinsDownOrShowsTheNotice() {
		// The coins are set before the garage loads: 1500 minus car_02's 1,000 leaves 500.
		PlayerPrefs.SetInt("player_coin", 1500);
		Garage();
		Run("click Car-Right", "click BuyCar", "wait 1");
		Assert.Equal("500", Text("Coins"));
		Assert.Equal(500, PlayerPrefs.GetInt("player_coin"));
		Assert.True(PlayerPrefs.HasKey("car_02_sold"));
		Assert.False(Shown("BuyCar"));
		// on a phone whose numbers group with dots the price reads "1.800"
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Run("click Car-Right", "click BuyCar");
		} finally {
			// The culture is restored in finally, so a failing click cannot leave later tests
			// formatting numbers the German way.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.True(Shown("NotEnoughCoinsWindow"));
		Run("click OK");
		Assert.False(Shown("NotEnoughCoinsWindow"));
	}

	[Fact]
	public void SuppliesCostTheirPriceUpToNineEach() {
		Garage();
		Run("click Store - HP", "wait 0.5", "click Store - Super Speed", "wait 0.5", "click Store - Magnetic", "wait 0.5");
		// The three supplies together take 380 of the starting 800.
		Assert.Equal("420", Text("Coins"));
		Assert.Equal(new[] { "3", "3", "3" }, new[] { Text("HP-Badge"), Text("SuperSpeed-Badge"), Text("Magnetic-Badge") });
		// At 9 a supply is full: the click leaves the badge at 9 and takes no coins.
		PlayerPrefs.SetInt("supply_hp", 9);
		Run("click Store - HP", "wait 0.5");
		Assert.Equal("9", Text("HP-Badge"));
		Assert.Equal(420, PlayerPrefs.GetInt("player_coin"));
		PlayerPrefs.SetInt("player_coin", 120);
		Run("click Store - Magnetic");
		Assert.True(Shown("NotEnoughCoinsWindow"));
	}

	[Fact]
	public void PlayTakesAnOwnedCarToTheRaceElseAsksToBuy() {
		Garage();
		Run("click Car-Right", "click Play");
		Assert.True(Shown("HaveToBuyWindow"));
		// Play on a car not owned keeps the garage scene open.
		Assert.Equal(2, Host.scene);
		Run("click OK", "click Car-Left", "click Play");
		Assert.Equal("car_01", PlayerPrefs.GetString("last_play_index_car"));
		// The stored stamina of car_01 is 1/3, not the 0.2 its garage bar shows.
		Assert.Equal(1 / 3f, PlayerPrefs.GetFloat("last_play_stamina_car"));
		Assert.Equal(1, Host.scene);
	}

	[Fact]
	public void EscapeAsksToExit() {
		Garage();
		Run("key Escape");
		Assert.True(Shown("ExitWindow"));
		Run("click Exit_No");
		Assert.False(Shown("ExitWindow"));
		Run("key Escape", "click Exit_Yes");
		Assert.True(Host.quit);
	}
}
