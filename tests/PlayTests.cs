/*
 * Plays runs in the themed levels. A run is started with key P or the GameStart tap, wait commands
 * advance time, and hit commands simulate touching coins, branches and the respawn trigger. The
 * score rises by one each second, so waiting a given number of seconds is how a test reaches a
 * score, a medal or a speed step. Checks read the returned log lines, saved preferences, on-screen
 * texts, and the static ScoreManager and InitializingScript fields. Several tests call Launch more
 * than once in one method.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The seven themed levels, where a run is played, as the example host builds them.
public class PlayTests : GameTest
{
	/// <summary>
	/// Reports whether the named object is itself active. It is also passed as a method group to
	/// Select below.
	/// </summary>
	static bool Shown(string name)
	{
		return Find(name).activeSelf;
	}

	[Fact]
	public void PlayStartsTheGameManagerAndEnablesTheTurnButtons()
	{
		Launch(1, "NoOfCoinsCollected=9");
		// The saved coin count is shown before play. The game manager stays inactive and the turn
		// buttons stay disabled until P is pressed.
		Assert.Equal("9", TextOf("CoinTxt"));
		Assert.False(Shown("GameManager"));
		Assert.False(Find("LeftBtn").GetComponent<Button>().interactable);
		Run("key P");
		Assert.True(Shown("GameManager"));
		Assert.False(Shown("PlayBtn"));
		Assert.True(Find("LeftBtn").GetComponent<Button>().interactable && Find("RightBtn").GetComponent<Button>().interactable);
	}

	[Fact]
	public void TheBallRollsWithTheCameraBehindAndTheTreeKeepsTurningTheWayItWasTurned()
	{
		Launch(1);
		Run("tap StartScript.GameStart", "wait 1");
		var ball = Find("Ball").transform.position.z;
		// After one second of rolling the ball is past z 4, and the camera sits at the same z.
		Assert.True(ball > 4);
		Assert.Equal(ball, Find("Camera").transform.position.z);
		var tree = Find("Tree").transform;
		// Measures the tree's turn as the z part of its rotated x axis. After a left turn this
		// value must keep growing, and after goRight it must keep shrinking.
		float Turned() => (tree.rotation * new Vector3(1, 0, 0)).z;
		Run("key LeftArrow", "wait 0.1");
		var left = Turned();
		Run("wait 0.1");
		Assert.True(Turned() > left);
		Assert.Contains("clip played: rightRotate", Run("tap CylinderRotation.goRight"));
		var right = Turned();
		Run("wait 0.1");
		Assert.True(Turned() < right);
	}

	[Fact]
	public void ThePointEachSecondIsShownAndPassingTheBestPlaysItsCue()
	{
		Launch(1, "HighestRecordedScore=2");
		Run("key P");
		// With a saved best of 2, passing it at score 3 plays the cue and the score clip together.
		// Then 2 + 1 + 12 seconds give score 15, with Info saved as 1.
		Assert.DoesNotContain("BestScoreAudio", Run("wait 2"));
		Assert.Equal("2", TextOf("scoreTxt"));
		Assert.Contains("sound played: BestScoreAudio\nclip played: ScoreObj", Run("wait 1"));
		Run("wait 12");
		Assert.Equal((15, 1), (ScoreManager.Score, Pref("Info")));
	}

	[Fact]
	public void SpeedAndTurnSpeedRiseAtTheirScores()
	{
		Launch(1);
		Run("key P");
		// Where is lazy, so these one-second waits only run when ToArray is called below. Each
		// step checks that the score rose by exactly one, and keeps the scores at which the speed
		// grew.
		var rises = Enumerable.Range(1, 200).Where(score =>
		{
			var speed = ScoreManager.speed;
			Run("wait 1");
			Assert.Equal(score, ScoreManager.Score);
			return ScoreManager.speed > speed;
		});
		Assert.Equal(new[] { 15, 30, 45, 60, 75, 90, 150, 200 }, rises.ToArray());
		// Eight rises on the bases 0.08 and 1.2 give a speed of 0.32 and a turn speed of 2.8.
		Assert.Equal(0.08f + 8 * 0.03f, ScoreManager.speed, 4);
		Assert.Equal(1.2f + 8 * 0.2f, ScoreManager.RotateSpeed, 4);
	}

	[Fact]
	public void MedalsComeAt30And50And75WithFireworksForTwoSeconds()
	{
		Launch(1, "TotalBBadges=1", "TotalSBadges=2", "TotalGBadges=3");
		// Bronze comes at 30 seconds, silver at 30 + 2 + 17 + 1 = 50, and gold at 50 + 24 + 1 =
		// 75. Each medal adds one to its saved total.
		Run("key P", "wait 29");
		Assert.False(Shown("BronzeMedal"));
		Assert.Contains("sound played: BadgesCollectSound\nclip played: BronzeMedal", Run("wait 1"));
		Assert.Equal(2, Pref("TotalBBadges"));
		Assert.True(Shown("Firework1"));
		Run("wait 2");
		Assert.False(Shown("Firework1"));
		Assert.DoesNotContain("SilverMedal", Run("wait 17"));
		Assert.Contains("clip played: SilverMedal", Run("wait 1"));
		Assert.Equal((3, true), (Pref("TotalSBadges"), Shown("SilverMedal")));
		Assert.DoesNotContain("GoldMedal", Run("wait 24"));
		Assert.Contains("clip played: GoldMedal", Run("wait 1"));
		Assert.Equal((4, true), (Pref("TotalGBadges"), Shown("Firework3")));
	}

	[Fact]
	public void RespawnPlacesTheNextSectionAtTheSpawnPointWithItsBranchAndCoinShown()
	{
		Launch(1);
		// Every child of every section clone is hidden first. That way the check proves Respawn
		// itself shows the branch and coin of the one section it places at (0, 10, 0).
		var sections = Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
		foreach (var section in sections)
			foreach (Transform child in section.transform)
				child.gameObject.SetActive(false);
		Run("hit Respawn");
		var placed = sections.Single(s => s.activeSelf);
		Assert.Equal(new Vector3(0, 10, 0), placed.transform.position);
		foreach (Transform child in placed.transform)
			Assert.True(child.gameObject.activeSelf);
	}

	[Fact]
	public void ACoinCountsPlaysItsSoundLightsTheLightAndHides()
	{
		Launch(1, "NoOfCoinsCollected=9");
		var coin = Find("Coin");
		// The coin must hide at once and raise 9 to 10, while LightC stays lit for less than 0.3
		// seconds.
		Assert.Contains("sound played: CoinCollectionAudio", Run("key P", "hit Coin"));
		Assert.False(coin.activeSelf);
		Assert.True(Shown("LightC"));
		Assert.Equal("10", TextOf("CoinTxt"));
		Run("wait 0.3");
		Assert.False(Shown("LightC"));
	}

	[Fact]
	public void ABranchWithNoChanceLeftEndsTheRunAndSavesANewBest()
	{
		Launch(1, "HighestRecordedScore=1", "NoOfCoinsCollected=4");
		// Score 2 beats the saved best of 1, and the coin makes 5. The number texts are
		// right-aligned to four characters.
		var said = Run("key P", "wait 2", "hit Coin", "hit Enemy");
		Assert.True(ScoreManager.GameOver);
		Assert.Equal(new[] { "SCORE\n  ", "   2", "  BEST", "   2" }, new[] { 1, 2, 3, 4 }.Select(i => TextOf("HighscoreTxt" + i)));
		Assert.Equal((2, 5), (Pref("HighestRecordedScore"), Pref("NoOfCoinsCollected")));
		Assert.Contains("ad shown: interstitial\nclip played: GameOverTag", said);
		Assert.False(Shown("MenuPanel"));
		Assert.False(Shown("RateUsPanel"));
		// The new-best sound and image must come between 0.7 and 0.8 seconds after the run ends.
		Assert.DoesNotContain("Highest", Run("wait 0.7"));
		Assert.Contains("sound played: Highest\nclip played: BestImg", Run("wait 0.1"));
	}

	[Fact]
	public void ARunUnderTheBestPlaysTheGameOverSoundAndShowsTheSavedBest()
	{
		Launch(1, "HighestRecordedScore=120");
		// Score 12 stays under 120, so the best stays 120 and no new-best sound follows.
		Assert.Contains("sound played: GameOverAudio", Run("key P", "wait 12", "hit Enemy"));
		Assert.Equal(("  12", " 120"), (TextOf("HighscoreTxt2"), TextOf("HighscoreTxt4")));
		Assert.Equal(120, Pref("HighestRecordedScore"));
		Assert.DoesNotContain("Highest", Run("wait 1"));
	}

	[Fact]
	public void EveryTwelfthRetryOpensTheRateUsPanelAtGameOver()
	{
		Launch(1);
		// Twelve reloads come before this run. At that count, game over must open the rate-us
		// panel and not the save-life offer.
		Run(Enumerable.Repeat("tap UIFUNCTIONS.ReloadLevel", 12).ToArray());
		Run("key P", "wait 1", "hit Enemy");
		Assert.True(ScoreManager.GameOver);
		Assert.True(Shown("RateUsPanel"));
		Assert.False(Shown("SaveLifePop"));
	}

	[Fact]
	public void BallsFiveAndSixStartWithExtraChancesAndABranchTakesOne()
	{
		Launch(1, "BallSelected=5");
		// Ball 5 starts with three chances and the fire effect. Ball 6 starts with four chances
		// and no fire.
		Assert.Equal("BallMaterial5", Find("Ball").GetComponent<Renderer>().material.name);
		Assert.Equal(new[] { true, true, true, false, true }, new[] { "Chance1", "Chance2", "Chance3", "Chance4", "FireParticle" }.Select(Shown));
		Launch(1, "BallSelected=6");
		Assert.Equal(new[] { true, true, true, true, false }, new[] { "Chance1", "Chance2", "Chance3", "Chance4", "FireParticle" }.Select(Shown));
		var branch = Find("Branch");
		// A branch hit with a spare chance left hides Chance4 and the branch but keeps the run
		// going. The branch is back within 0.25 seconds.
		Run("key P", "hit Enemy");
		Assert.False(Shown("Chance4"));
		Assert.False(branch.activeSelf);
		Assert.False(ScoreManager.GameOver);
		Run("wait 0.25");
		Assert.True(branch.activeSelf);
	}

	[Fact]
	public void ChancesAreLostInsteadOfTheRunUntilNoneIsLeft()
	{
		Launch(1, "BallSelected=5");
		// Ball 5 has three chances. Two hits 0.3 seconds apart hide Chance3 and Chance2, and the
		// third hit ends the run and hides Chance1.
		Run("key P", "hit Enemy", "wait 0.3", "hit Enemy", "wait 0.3");
		Assert.False(Shown("Chance3") || Shown("Chance2"));
		Assert.False(ScoreManager.GameOver);
		Run("hit Enemy");
		Assert.True(ScoreManager.GameOver);
		Assert.False(Shown("Chance1"));
	}

	[Fact]
	public void TheScoreDoublerDoublesTheScoreAtGameOver()
	{
		Launch(1, "BallSelected=4");
		// Three seconds give score 3, which ball 4 doubles to 6, both in the text and in the saved
		// best.
		Run("key P", "wait 3", "hit Enemy");
		Assert.Equal(("   6", 6), (TextOf("HighscoreTxt2"), Pref("HighestRecordedScore")));
	}

	// Every fourth retry a branch hit with no chance left pauses the run and offers a rewarded ad.
	string[] FourthRetryBranchHit = { "tap UIFUNCTIONS.ReloadLevel", "tap UIFUNCTIONS.ReloadLevel", "tap UIFUNCTIONS.ReloadLevel", "tap UIFUNCTIONS.ReloadLevel", "key P", "wait 1", "hit Enemy" };

	[Fact]
	public void AFinishedSaveLifeAdCountsDownAndPlayGoesOn()
	{
		Launch(1);
		Run(FourthRetryBranchHit);
		// After four reloads, the hit pauses time and shows the offer instead of ending the run.
		Assert.True(Shown("SaveLifePop") && InitializingScript.TimeIsPaused);
		Assert.Contains("ad shown: rewardedVideo", Run("tap InitializingScript.SaveLife"));
		// Select is lazy, so ToArray runs the waits and reads the text before each one. That reads
		// 3, 2 and 1 at 0, 0.5 and 1.5 seconds, and GO! at 2.5. After 0.2 more seconds the
		// count-down is gone and scoring resumes at one point per second.
		var countDown = new[] { "wait 0.5", "wait 1", "wait 1" }.Select(wait => { var text = TextOf("CountDownText"); Run(wait); return text; });
		Assert.Equal(new[] { "3", "2", "1" }, countDown.ToArray());
		Assert.Equal("GO!", TextOf("CountDownText"));
		Run("wait 0.2");
		Assert.False(Shown("CountDownText") || InitializingScript.TimeIsPaused || ScoreManager.GameOver);
		var score = ScoreManager.Score;
		Run("wait 1");
		Assert.Equal(score + 1, ScoreManager.Score);
	}

	[Fact]
	public void ASkippedOrFailedSaveLifeAdOrNoThanksEndsTheRun()
	{
		// Skipped and Failed are set as the result of the SaveLife ad, while Finished is paired
		// with the no-thanks tap. Each of the three paths must end the run, unpause time, and show
		// the interstitial and the game-over clip.
		foreach (var refuse in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
		{
			Launch(1);
			Run(FourthRetryBranchHit);
			Advertisement.result = refuse;
			var said = Run(refuse == ShowResult.Finished ? "tap InitializingScript.NoSaveLife" : "tap InitializingScript.SaveLife");
			Assert.True(ScoreManager.GameOver);
			Assert.False(InitializingScript.TimeIsPaused);
			Assert.Contains("ad shown: interstitial", said);
			Assert.Contains("clip played: GameOverTag", said);
		}
	}

	[Fact]
	public void RetryThemesEscapeAndRateUsAroundARun()
	{
		Launch(1);
		// Within one launch, the first reload shows no interstitial and the second shows one
		// before level 1 loads.
		Assert.DoesNotContain("interstitial", Run("tap UIFUNCTIONS.ReloadLevel"));
		Assert.Contains("ad shown: interstitial\nlevel 1 loaded", Run("tap UIFUNCTIONS.ReloadLevel"));
		Assert.Contains("url opened: https://play.google.com/store/apps/details?id=com.example.game", Run("tap UIFUNCTIONS.RateUs"));
		Run("tap UIFUNCTIONS.ThemeSelection");
		Assert.Equal(6, Application.loadedLevel);
		Launch(1);
		// Escape in a themed level must show a video ad and then load the theme selection.
		Assert.Contains("ad shown: video\nlevel 6 loaded", Run("key Escape 0.1"));
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void TheDayInfoPanelOpensUntilInfoIsSavedOrItIsHiddenForTheRun()
	{
		Launch(1);
		Assert.True(Shown("InfoPanel"));
		// Hiding the info panel keeps it closed across a reload. A saved Info=1 also keeps it
		// closed, and the night level must not show it.
		Run("tap UIFUNCTIONS.HideInfo", "tap UIFUNCTIONS.ReloadLevel");
		Assert.False(Shown("InfoPanel"));
		Launch(1, "Info=1");
		Assert.False(Shown("InfoPanel"));
		Launch(2);
		Assert.False(Shown("InfoPanel"));
	}

	[Fact]
	public void KeysLoadThemesAndPauseAndResume()
	{
		foreach (var (key, level) in new[] { ("N", 2), ("S", 4), ("C", 5), ("L", 3), ("D", 1) })
		{
			// Each key is pressed in a fresh level 7. The last pass leaves the day level loaded
			// for the pause checks below.
			Launch(7);
			Run("key " + key);
			Assert.Equal(level, Application.loadedLevel);
		}
		// Space at score 1 stops time, so two seconds later the score is still 1. K then resumes
		// play, and one second adds a point.
		Run("key P", "wait 1", "key Space", "wait 2");
		Assert.Equal((0f, 1), (Time.timeScale, ScoreManager.Score));
		Run("key K", "wait 1");
		Assert.Equal(2, ScoreManager.Score);
	}

	[Fact]
	public void EachThemeLogsItsScreen()
	{
		// Levels 6 and 8 are left out because they are the theme selection and the ball shop.
		foreach (var (level, screen) in new[] { (1, "Day"), (2, "Night"), (3, "Snow"), (4, "SunShine"), (5, "CartooniNight"), (7, "Rainy"), (9, "Fantasy") })
		{
			Launch(level);
			Assert.Contains("screen logged: " + screen + " Theme", Said);
		}
	}
}
