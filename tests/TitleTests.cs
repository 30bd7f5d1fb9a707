/*
 * Tests the title scene through scripted Game steps: after one run step the output log must record
 * ad caching, Play Games activation, a sign-in attempt and the ads start, and the start text must
 * animate. A single released touch at 400,240 must show "Loading..." and load factory3, while
 * other touches leave the title as it is.
 */
using UnityEngine;
using Xunit;

public class TitleTests {

	[Fact]
	public void StartCachesAnAdActivatesPlayGamesTriesSignInStartsAdsAndPlaysTheText () {
		Game.Play("run 1");
		string said = Game.output.ToString();
		Assert.Contains("Chartboost: interstitial cached", said);
		Assert.Contains("Play Games activated", said);
		Assert.Contains("sign-in tried", said);
		Assert.Contains("Google Mobile Ads started", said);
		Assert.True(Game.Find<StartTouch>().text.animation.isPlaying);
	}

	[Fact]
	public void OneFingerReleasedOnTheBackgroundLoadsTheRound () {
		Game.Play("run 1");
		StartTouch start = Game.Find<StartTouch>();
		Game.Run("touch 400 240 Ended", "run 1");
		Assert.Equal("Loading...", start.text.text);
		Assert.Contains("activity indicator started", Game.output.ToString());
		Assert.Equal("factory3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("touch 400 240 Ended", "touch 500 240 Ended")]
	[InlineData("touch 900 240 Ended", "")]
	[InlineData("touch 400 240 Began", "")]
	public void TwoFingersATouchOffTheBackgroundOrAnUnreleasedOneDoNothing (string finger, string secondFinger) {
		// An empty string fills the unused second touch, so two-finger, off-background and
		// unreleased cases share one path.
		Game.Play("run 1", finger, secondFinger, "run 1");
		Assert.Equal("title", Application.loadedLevelName);
		Assert.Equal("Tap to start", Game.Find<StartTouch>().text.text);
	}

	[Fact]
	public void TheAdsObjectLivesOnIntoTheRound () {
		Game.Play("run 1");
		GoogleAdsTest ads = Game.Find<GoogleAdsTest>();
		Game.Run("touch 400 240 Ended", "run 2");
		Assert.NotNull(Game.Find<CarSpawner>());
		// Same asserts identity, so the ads object from the title must be the very instance found
		// after the round loads.
		Assert.Same(ads, Game.Find<GoogleAdsTest>());
	}
}
