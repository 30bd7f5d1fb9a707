/*
 * Each test taps the title to enter factory3, then drives the round with the example's commands
 * and checks ScoreListener, CarSpawner, RoundOver and the printed output. A frame lasts 0.02 s, so
 * CarSpawner's once-a-second Countdown fires every 50 frames, counted from its Start.
 */
using UnityEngine;
using Xunit;

public class RoundTests {

	[Fact]
	public void ARoundSpawnsTheCarAndEndsWhenTheCountdownReachesZero () {
		// Start runs on the first of these 51 frames and schedules the first tick one second
		// later, which is 50 frames on, at frame 51. That tick takes the countdown from 2 to 1.
		Game.Round("set CarSpawner countdown 2", "run 51");
		CarSpawner spawner = Game.Find<CarSpawner>();
		Assert.Same(spawner.car, Game.Find<SoundController>().gameObject);
		Assert.Equal(1, spawner.countdown);
		Assert.False(Game.Find<RoundOver>().over);
		Game.Run("run 60");
		// The second tick, 50 frames later, sets the countdown to 0, and CarSpawner's Update ends
		// the round on the frame after.
		Assert.Equal(0, spawner.countdown);
		Assert.True(Game.Find<RoundOver>().over);
	}

	[Fact]
	public void AFingerOnTheLeftButtonGivesFullThrottleButAReleasedOneDoesNot () {
		// The first run starts the scripts. A released finger on the left button then gives no
		// throttle, while a held one gives full throttle.
		Game.Round("run 1", "touch 100 100 Ended", "run 1");
		MobileCarController car = Game.Find<MobileCarController>();
		Assert.Equal(0, car.throttleInput);
		Game.Run("touch 100 100 Stationary", "run 1");
		Assert.Equal(1, car.throttleInput);
	}

	[Fact]
	public void AirDragOpposesTheMotionAndStopsBelowASquaredSpeedOf0_001 () {
		Game.Round("run 1", "velocity 0 0 30", "run 1");
		Assert.Equal(301, Game.Find<AerodynamicResistance>().dragForce, 0.5);
		// This is what the stub's AddForce gives for a 301 N force on the 1200 kg car over one
		// 0.02 s frame.
		Assert.Equal(30 - 301 / 1200f * 0.02f, Game.Find<Rigidbody>().velocity.z, 0.0001);
		// 0.03 squared is 0.0009, which is below 0.001, so no drag applies and the speed stays
		// unchanged.
		Game.Run("velocity 0 0 0.03", "run 1");
		Assert.Equal(0, Game.Find<AerodynamicResistance>().dragForce);
		Assert.Equal(0.03f, Game.Find<Rigidbody>().velocity.z);
	}

	[Fact]
	public void ADriftBuildsAComboRunThatIsAddedToOverallWhenDriftingStops () {
		// The forward direction is (0, 0, 1), so SoundController's sideways slip here is the x
		// speed of 6.
		Game.Round("run 1", "velocity 6 0 10", "run 290");
		ScoreListener score = Game.Find<ScoreListener>();
		float run = score.currentscore;
		Assert.True(score.drifting);
		Assert.Equal(2, score.combo);
		Assert.True(score.currentscr.enabled);
		Assert.EndsWith(" 2x", score.currentscr.text);
		Assert.Equal("41", score.kmh_.text);
		// Driving straight ahead brings the slip to 0, which ends the drift. The open run then
		// moves into overall and the combo resets.
		Game.Run("velocity 0 0 10", "run 150");
		Assert.Equal(1, score.combo);
		Assert.Equal(0, score.currentscore);
		Assert.Equal(run, score.overall);
		Assert.Equal(Mathf.RoundToInt(run).ToString(), score.overallscr.text);
	}

	[Theory]
	[InlineData("2.5 0 1", false)]
	[InlineData("2.6 0 0", true)]
	public void DriftingNeedsASlipAbove2_5AndAtLeast9Kmh (string velocity, bool drifting) {
		Game.Round("run 1", "velocity " + velocity, "run 2");
		Assert.Equal(drifting, Game.Find<ScoreListener>().drifting);
	}

	[Fact]
	public void TheComboStopsAt8 () {
		Game.Round("run 1", "velocity 6 0 10", "run 1500");
		Assert.Equal(8, Game.Find<ScoreListener>().combo);
	}

	[Fact]
	public void ACollisionThrowsTheOpenRunAwayUntilItClears () {
		// The hit arrives while the run is still open, so that run never reaches overall. The flag
		// stays set until clear sends OnCollisionExit.
		Game.Round("run 1", "velocity 6 0 10", "run 200", "hit", "velocity 0 0 10", "run 200");
		Assert.Equal(0, Game.Find<ScoreListener>().overall);
		Assert.Equal(1, Game.Find<ScoreListener>().combo);
		Assert.True(Game.Find<ScoreListener>().collision);
		Game.Run("clear", "run 1");
		Assert.False(Game.Find<ScoreListener>().collision);
	}

	[Fact]
	public void AtZeroTheOpenRunIsAddedATenthIsPaidAndTheBestIsStored () {
		Game.Round("run 1");
		ScoreListener score = Game.Find<ScoreListener>();
		// A countdown of 1 ends within the next second, and 60 frames cover that tick and the
		// frame that ends the round.
		Game.Run("set CarSpawner countdown 1", "velocity 6 0 10", "run 60");
		Assert.True(score.overall > 0);
		Assert.Equal((int)(score.overall / 10), PlayerPrefs.GetInt("Money"));
		Assert.Equal((int)score.overall, PlayerPrefs.GetInt("factory3highscore"));
		Assert.Contains("Chartboost: interstitial shown", Game.output.ToString());
	}

	[Fact]
	public void ALowerScoreKeepsTheStoredBest () {
		Game.Round("set CarSpawner countdown 1");
		// Without any driving the round scores below the stored 5000, so the best stays unchanged.
		PlayerPrefs.SetInt("factory3highscore", 5000);
		Game.Run("run 60");
		Assert.Equal(5000, PlayerPrefs.GetInt("factory3highscore"));
		Assert.Equal("5000", Game.Find<RoundOver>().highestscore.text);
	}

	[Fact]
	public void TheRoundOverScreenShowsScorePrizeAndBestAndClearsTheRound () {
		Game.Round("run 1");
		ScoreListener score = Game.Find<ScoreListener>();
		Game.Run("set CarSpawner countdown 1", "velocity 6 0 10", "run 60");
		RoundOver round = Game.Find<RoundOver>();
		int best = PlayerPrefs.GetInt("factory3highscore");
		// The end of the round hides the GUI, shows the panel, and removes the dashboard, the
		// pause menu and the car.
		Assert.False(round.gui.activeInHierarchy);
		Assert.True(round.roundover.activeInHierarchy);
		Assert.Null(GameObject.Find("DashBoard"));
		Assert.Null(GameObject.Find("Pause Menu"));
		Assert.Null(Game.Find<SoundController>());
		Assert.Equal(Mathf.RoundToInt(score.overall).ToString(), round.myscore.text);
		Assert.Equal("$" + (int)(score.overall / 10), round.prize.text);
		Assert.Equal(best.ToString(), round.highestscore.text);
		Assert.Contains("leaderboard factory3-board: score " + best, Game.output.ToString());
		Assert.Contains("Google Mobile Ads: interstitial shown", Game.output.ToString());
		// A second AddMoney keeps the first prize even though overall has risen since.
		round.AddMoney();
		int prize = round.yourprizeint;
		score.overall = score.overall + 1000;
		round.AddMoney();
		Assert.Equal(prize, round.yourprizeint);
	}

	[Fact]
	public void AnAdComesFromChartboostWhenOneIsCachedElseFromGoogle () {
		Game.Round("run 1");
		// The stub Chartboost forgets an interstitial once it is shown, so the second call falls
		// back to Google.
		Game.Find<RoundOver>().ShowAdRoundEnd();
		Assert.Contains("Chartboost: interstitial shown", Game.output.ToString());
		Assert.DoesNotContain("Google Mobile Ads: interstitial shown", Game.output.ToString());
		Game.Find<RoundOver>().ShowAdRoundEnd();
		Assert.Contains("Google Mobile Ads: interstitial shown", Game.output.ToString());
	}

	[Fact]
	public void ContinueRestoresTimeAndReloadsTheRoundThroughTheLoadingScreen () {
		Game.Round("set CarSpawner countdown 1", "run 60");
		// A timeScale of 0 makes deltaTime 0. The tap at 350, 120 is on the continue button, and
		// the expected timeScale afterwards is 1.
		Time.timeScale = 0;
		Game.Run("touch 350 120 Ended", "run 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("factory3", PlayerPrefs.GetString("level"));
		Assert.Equal("loadscreen", Application.loadedLevelName);
		// LoadScreen's Start runs on the next frame and loads the level stored in the pref.
		Game.Run("run 2");
		Assert.Equal("factory3", Application.loadedLevelName);
		Assert.NotNull(Game.Find<CarSpawner>());
		Assert.NotNull(Game.Find<GoogleAdsTest>());
	}

	[Fact]
	public void ContinueIsIgnoredWhileThePanelIsHidden () {
		// The panel is hidden while the round runs, so the same tap changes nothing.
		Game.Round("run 1", "touch 350 120 Ended", "run 1");
		Assert.Equal("factory3", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("level"));
	}
}
