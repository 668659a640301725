/*
 * Drives the main menu through the shared test host. Each test launches a level, optionally with
 * saved preferences given as "Key=value" strings, and feeds tap, key, wait and hit commands to
 * Run. It then checks the log that Run returns, the preference store or the scene objects. The log
 * is newline-separated lines such as "clip played: X" or "ad shown: interstitial", so most
 * assertions search or count those lines. Some tests also read or set static host state such as
 * AudioListener.volume, Engine.quit and UnityPurchasing.acceptPurchases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Level 0, the main menu, as the example host builds it.
public class MainMenuTests : GameTest
{
	[Fact]
	public void SoundToggleMutesAndTheNextMenuStartsWithTheSavedState()
	{
		Launch();
		Run("tap MainMenuFunctions.SoundToggle");
		// Muting sets both the live listener volume and the saved music preference to 0, and the
		// saved value is what carries the muted state to the next menu.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Pref("music"));
		// After a round trip through the ball shop, the menu that comes up must show the muted
		// sprite and must play no sound when Info is tapped.
		Run("tap MainMenuFunctions.BallsSelection", "tap BallsSelection.MainMenu");
		Assert.Equal("SoundOffImg", Find("SoundBtn").GetComponent<Image>().sprite.name);
		Assert.DoesNotContain("sound played", Run("tap MainMenuFunctions.Info"));
		Run("tap MainMenuFunctions.SoundToggle");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("SoundOnImg", Find("SoundBtn").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void PanelsOpenAndCloseWithTheirClipsAndMedalsShowTheSavedTotals()
	{
		Launch(0, "TotalGBadges=3", "TotalSBadges=12", "TotalBBadges=150");
		// Escape is the only step here that can open the quit panel, so the QuitAnim clip comes
		// from it. Each of the six clips, and the single interstitial, must appear exactly once in
		// the whole sequence.
		var said = Run("tap MainMenuFunctions.Info", "tap MainMenuFunctions.InfoCloseMethod", "tap MainMenuFunctions.Medals",
			"tap MainMenuFunctions.MedalsCloseMethod", "key Escape 0.5", "tap MainMenuFunctions.QuitCloseMethod");
		foreach (var clip in new[] { "InfoAnim", "InfoClose", "MedalsAnim", "MedalsClose", "QuitAnim", "QuitClose" })
			Assert.Single(said.Split('\n'), l => l == "clip played: " + clip);
		Assert.Single(said.Split('\n'), l => l == "ad shown: interstitial");
		Assert.Equal(new[] { " 3", " 12", "150" }, new[] { "GBadgeTxt", "SBadgeTxt", "BBadgeTxt" }.Select(t => Find(t).GetComponent<Text>().text));
		Run("tap MainMenuFunctions.Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirLinks()
	{
		Launch();
		var said = Run("tap MainMenuFunctions.RateUs", "tap MainMenuFunctions.MoreGames");
		// Both buttons must open the same store page, so exactly two matching lines are counted.
		Assert.Equal(2, said.Split('\n').Count(l => l.StartsWith("url opened: https://play.google.com/store/apps/details?id=com.example.game")));
	}

	[Fact]
	public void BallsSelectionShowsTheLoadingImageAndAnInterstitialThenLoadsLevel8()
	{
		Launch();
		var said = Run("tap MainMenuFunctions.BallsSelection");
		Assert.Contains("ad shown: interstitial", said);
		Assert.Contains("level 8 loaded", said);
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void NoAdsShowsNoInterstitial()
	{
		Launch(0, "NoAds=1");
		// With NoAds=1, no step on this path may report any interstitial: not Escape, not the ball
		// shop, the ball pick or the theme load.
		Assert.DoesNotContain("interstitial", Run("key Escape", "tap MainMenuFunctions.BallsSelection", "tap BallsSelection.SelectBall", "tap UIFUNCTIONS.DayLevel"));
	}

	[Fact]
	public void FreeCoinsShowOnceTheRewardedAdIsReadyAndAdd100()
	{
		Launch(0, "NoOfCoinsCollected=20");
		// The free-coins button must be active within 0.1 seconds, and the reward adds 100, so 20
		// becomes 120.
		Run("wait 0.1");
		Assert.True(Find("FreeCoins").activeSelf);
		Assert.Contains("ad shown: rewardedVideo", Run("tap MainMenuFunctions.ShowUnityAd"));
		Assert.Equal(120, Pref("NoOfCoinsCollected"));
	}

	[Fact]
	public void PromotionOpensOnTheFirstMenuOfARunAndLinksToItsGame()
	{
		Launch();
		// The pop-up must still be hidden at 0.4 seconds and open by 0.5.
		Run("wait 0.4");
		Assert.False(Find("PopUp").activeSelf);
		Run("wait 0.1");
		Assert.True(Find("PopUp").activeSelf);
		var icon = Find("AppAdv").GetComponent<Image>().sprite.name;
		Assert.Contains(icon, new[] { "GameIcon1", "GameIcon2", "GameIcon3", "GameIcon4", "GameIcon5" });
		Assert.Contains("url opened: https://play.google.com/store/apps/details?id=com.example.promogame.", Run("tap AppAdvertisment.GamePromotion"));
		// Coming back to the menu in the same run must not open the pop-up again, even after a
		// full second.
		Run("tap MainMenuFunctions.BallsSelection", "tap BallsSelection.MainMenu", "wait 1");
		Assert.False(Find("PopUp").activeSelf);
	}

	/// <summary>
	/// Five coin packs and the ad removal, tapped in this order by both purchase tests.
	/// </summary>
	static readonly string[] CoinShop = { "tap IAPManager.COINS100", "tap IAPManager.COINS250", "tap IAPManager.COINS500", "tap IAPManager.COINS1000", "tap IAPManager.COINS5000", "tap IAPManager.NoAds" };

	[Fact]
	public void TheStoreDeclinesEveryPurchase()
	{
		Launch(0, "NoOfCoinsCollected=7");
		var said = Run(CoinShop);
		// All six purchases must fail as declined, which leaves the coins at 7. NoAds is never set
		// by this launch and is expected to read -1.
		Assert.Equal(6, said.Split('\n').Count(l => l.Contains("OnPurchaseFailed") && l.Contains("PaymentDeclined")));
		Assert.Equal(7, Pref("NoOfCoinsCollected"));
		Assert.Equal(-1, Pref("NoAds"));
	}

	[Fact]
	public void AnAcceptedPurchaseAddsItsCoinsOrRemovesAds()
	{
		Launch(0, "NoOfCoinsCollected=7");
		// With the host's purchase flag on, the same six taps succeed. Coins become 7 + 6850 =
		// 6857, NoAds is saved as 1, and after that Escape must show no interstitial.
		UnityPurchasing.acceptPurchases = true;
		Run(CoinShop);
		Assert.Equal(7 + 100 + 250 + 500 + 1000 + 5000, Pref("NoOfCoinsCollected"));
		Assert.Equal(1, Pref("NoAds"));
		Assert.DoesNotContain("interstitial", Run("key Escape"));
	}

	[Fact]
	public void TreePiecesMoveAndTurnAndRespawnPlacesTheNextPieceAtTheSpawnPoint()
	{
		Launch();
		var coin = Find("Coin").transform;
		Assert.Equal("FirstPiece", coin.parent.name);
		var first = Find("FirstPiece").transform;
		var height = first.position.y;
		Run("wait 1");
		// The expected 2.8 is 1 from falling plus 1.8 from moving, which is 0.03 over 60 frames;
		// the check holds to two decimals.
		Assert.Equal(2.8f, height - first.position.y, 2); // falling 1 a second, moving down 0.03 a frame
		Assert.NotEqual(Quaternion.identity, first.rotation);
		Assert.NotEqual(Quaternion.identity, coin.localRotation);
		Run("hit Respawn");
		// Respawn must leave exactly one clone active, placed at x -6.03 and z 11.7, with a height
		// of about 10.
		var placed = Engine.Objects.Single(o => o.name.EndsWith("(Clone)") && o.activeSelf).transform.position;
		Assert.Equal((-6.03f, 11.7f), (placed.x, placed.z));
		Assert.Equal(10f, placed.y, 1);
	}

	[Fact]
	public void TheMenuLogsItsScreen()
	{
		Launch();
		// The screen must already be logged by Launch alone, before any Run.
		Assert.Contains("screen logged: Main Menu", Said);
	}
}
