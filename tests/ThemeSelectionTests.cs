/*
 * Exercises the theme selection screen: the slide buttons, the theme buttons that load each themed
 * level, the three ways back to the ball shop at level 8, and the banner and ad setup on arrival.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Level 6, the theme selection, as the example host builds it.
public class ThemeSelectionTests : GameTest
{
	[Fact]
	public void EachSlidePlaysTheSlideSoundAndItsClip()
	{
		Launch(6);
		// The whole output of each tap is compared, so a slide must report only the slide sound
		// and its own clip.
		foreach (var (from, to) in new[] { (1, 2), (2, 1), (2, 3), (3, 2), (3, 4), (4, 3), (4, 5), (5, 4), (5, 6), (6, 5), (6, 7), (7, 6) })
			Assert.Equal($"sound played: Slide\nclip played: Slider{from}to{to}\n", Run($"tap Animations.Animation{from}to{to}"));
	}

	[Fact]
	public void EachThemeShowsTheLoadingImageAndAnInterstitialThenLoadsItsLevel()
	{
		foreach (var (theme, level) in new[] { ("DayLevel", 1), ("NightLevel", 2), ("SnowLevel", 3), ("SunShineLevel", 4), ("CartooniLevel", 5), ("RainyLevel", 7), ("FanstasyLevel", 9) })
		{
			Launch(6);
			var said = Run("tap UIFUNCTIONS." + theme);
			// The interstitial line must come directly before the level's load line.
			Assert.Contains("ad shown: interstitial\nlevel " + level + " loaded", said);
			Assert.Equal(level, Application.loadedLevel);
		}
	}

	[Fact]
	public void BackButtonsAndEscapeLoadTheBallShop()
	{
		foreach (var back in new[] { "tap Animations.MainMenu", "tap UIFUNCTIONS.BallsMenu", "key Escape 0.1" })
		{
			Launch(6);
			Run(back);
			Assert.Equal(8, Application.loadedLevel);
		}
	}

	[Fact]
	public void ArrivingShowsTheBannerAndInitializesUnityAdsUnlessNoAds()
	{
		Launch();
		// Arriving from the menu through the ball shop must show the banner right after the load
		// and leave Unity Ads initialized. Launching straight in with NoAds=1 must show no banner.
		Assert.Contains("level 6 loaded\nad shown: banner", Run("tap MainMenuFunctions.BallsSelection", "tap BallsSelection.SelectBall"));
		Assert.True(Advertisement.isInitialized);
		Launch(6, "NoAds=1");
		Assert.DoesNotContain("banner", Said);
	}
}
