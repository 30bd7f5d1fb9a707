/*
 * Builds the garage from cleared prefs, stores prefs or fields, runs a frame so the Start methods
 * read them, then calls Performance methods by name and checks texts, prefs and the rebuilt car.
 * The expected numbers trace back to the Coupe (price 20000, 1200 kg, 200 hp, 250 nm) and the
 * Sedan (price 12345, 1400 kg) that Program.Garage sets up.
 */
using UnityEngine;
using Xunit;

public class GarageTests {

	[Fact]
	public void TheGarageBuildsTheChosenCarWithItsStoredWeightAndShowsTheMoney () {
		// The index and prefs are set before the first run, so CarInstantiate.Start and
		// Money.Start read them on that frame.
		Game.Play("load garage", "set CarInstantiate index 1");
		PlayerPrefs.SetInt("Money", 5000);
		PlayerPrefs.SetFloat("1weight", 1300);
		Game.Run("run 1");
		GameObject car = Game.Find<CarInstantiate>().car;
		Assert.Equal("Sedan(Clone)", car.name);
		// The stored 1weight value of 1300 replaces the Sedan prefab's mass of 1400.
		Assert.Equal(1300, car.GetComponent<Rigidbody>().mass);
		Assert.Equal("$5000", Game.Find<Money>().text.text);
	}

	[Theory]
	[InlineData("suspension")]
	[InlineData("weight")]
	[InlineData("engine")]
	[InlineData("ecu")]
	public void StageShowsTheNextStageAndItsPriceOrMaxed (string area) {
		Game.Play("load garage", "run 1", "set menu performancearea " + area, "call Performance Stage");
		Performance performance = Game.Find<Performance>();
		Assert.Equal("Stage 1", performance.stagetext.text);
		// The stage 1 price is a tenth of the Coupe's 20000.
		Assert.Equal("$2000", performance.performanceprice.text);
		PlayerPrefs.SetInt("0" + area + "stage", 2);
		Game.Run("call Performance Stage");
		// A stored stage of 2 shows stage 3, priced at 3 × 2000.
		Assert.Equal("Stage 3", performance.stagetext.text);
		Assert.Equal("$6000", performance.performanceprice.text);
		PlayerPrefs.SetInt("0" + area + "stage", 3);
		Game.Run("call Performance Stage");
		Assert.Equal("Maxed", performance.stagetext.text);
		// At a stored stage of 3 the area is maxed and the price text is empty.
		Assert.Equal("", performance.performanceprice.text);
	}

	[Fact]
	public void PricesStepByATenthOfTheCarPriceTruncatedFirst () {
		Game.Play("load garage", "set CarInstantiate index 1", "run 1", "set menu performancearea ecu");
		PlayerPrefs.SetInt("1ecustage", 1);
		Game.Run("call Performance Stage");
		// The tenth is truncated before it is multiplied: 12345 gives 1234, and 1234 × 2 = 2468.
		// Multiplying first would give 2469.
		Assert.Equal("$2468", Game.Find<Performance>().performanceprice.text);
	}

	[Fact]
	public void StatsShowPerformanceHandlingWeightAndTheBars () {
		Game.Play("load garage", "run 1", "call Performance CalculateProgress");
		Performance performance = Game.Find<Performance>();
		// (200 + 250) / 1200 × 8000 = 3000, and 4000000 / (1 × 1200) = 3333. Each bar width is a
		// tenth of its score: 300 and 333.3.
		Assert.Equal("3000", performance.performance_text.text);
		Assert.Equal("3333", performance.handling_text.text);
		Assert.Equal("1200 kg", performance.weight_text.text);
		Assert.Equal(300, performance.performance.pixelInset.width, 0.01);
		Assert.Equal(333.3, performance.handling.pixelInset.width, 0.01);
	}

	[Fact]
	public void EachUpgradePaysAdvancesTheStageChangesTheStoredValueAndRebuildsTheCar () {
		Game.Play("load garage");
		// 8000 pays for four stage 1 upgrades at 2000 each, which leaves the 0 checked at the end.
		PlayerPrefs.SetInt("Money", 8000);
		Game.Run("run 1");
		CarInstantiate cars = Game.Find<CarInstantiate>();
		GameObject first = cars.car;
		Game.Run("set menu performancearea suspension", "call Performance UpgradeSuspension");
		// A suspension of 0.82 gives a handling of 4000000 / (0.82 × 1200) = 4065.
		Assert.Equal(0.82f, PlayerPrefs.GetFloat("0suspension"));
		Assert.NotSame(first, cars.car);
		Assert.Equal("4065", Game.Find<Performance>().handling_text.text);
		Game.Run("set menu performancearea weight", "call Performance UpgradeWeight");
		// 1140 is 1200 × 0.95. The handling then becomes 4000000 / (0.82 × 1140) = 4278.
		Assert.Equal(1140, PlayerPrefs.GetFloat("0weight"), 0.01);
		Assert.Equal(1140, cars.car.GetComponent<Rigidbody>().mass, 0.01);
		Assert.Equal("1140 kg", Game.Find<Performance>().weight_text.text);
		Assert.Equal("4278", Game.Find<Performance>().handling_text.text);
		first = cars.car;
		Game.Run("set menu performancearea engine", "call Performance UpgradeEngine", "set menu performancearea ecu", "call Performance UpgradeEcu");
		Assert.NotSame(first, cars.car);
		// Two 1.06 steps raise hp to 224.72 and nm to 280.9, and (224.72 + 280.9) / 1140 × 8000 =
		// 3548.
		Assert.Equal("3548", Game.Find<Performance>().performance_text.text);
		Assert.Equal(200 * 1.06 * 1.06, PlayerPrefs.GetFloat("0hp"), 0.01);
		Assert.Equal(250 * 1.06 * 1.06, PlayerPrefs.GetFloat("0nm"), 0.01);
		foreach(string area in new string[] { "suspension", "weight", "engine", "ecu" })
			Assert.Equal(1, PlayerPrefs.GetInt("0" + area + "stage"));
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal(0, Game.Find<Money>().dollar);
	}

	[Fact]
	public void NothingIsBoughtAtMaxedOrWithTooLittleMoney () {
		Game.Play("load garage");
		PlayerPrefs.SetInt("Money", 10000);
		PlayerPrefs.SetInt("0enginestage", 3);
		// The engine is already at stage 3, so the upgrade is maxed, and neither money nor hp
		// changes.
		Game.Run("run 1", "set menu performancearea engine", "call Performance UpgradeEngine");
		Assert.Equal(10000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(200, PlayerPrefs.GetFloat("0hp"));
		PlayerPrefs.SetInt("Money", 1000);
		GameObject car = Game.Find<CarInstantiate>().car;
		// 1000 is below the 2000 stage price, so nothing is paid or stored, and the car is not
		// rebuilt.
		Game.Run("set menu performancearea weight", "call Performance UpgradeWeight");
		Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(0, PlayerPrefs.GetInt("0weightstage"));
		Assert.Equal(1200, PlayerPrefs.GetFloat("0weight"));
		Assert.Same(car, Game.Find<CarInstantiate>().car);
	}

	[Fact]
	public void SetPrefsKeepsValuesAlreadyUpgraded () {
		Game.Play("load garage", "run 1");
		// SetPrefs leaves the existing 0hp value of 300 alone, while the missing 0nm gets the
		// car's 250.
		PlayerPrefs.SetFloat("0hp", 300);
		Game.Run("call Performance SetPrefs");
		Assert.Equal(300, PlayerPrefs.GetFloat("0hp"));
		Assert.Equal(250, PlayerPrefs.GetFloat("0nm"));
	}
}
