/*
 * Checks level 8, the ball shop, through the example host's own commands: each test starts a fresh
 * run with chosen PlayerPrefs, taps the script's methods as buttons would, then reads object
 * texts, button states, saved prefs and printed lines. Printed clip and sound names come from the
 * blank objects the host names after the script's fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 8, the ball shop, as the example host builds it.
public class BallShopTests : GameTest
{
	/// <summary>
	/// Find prefers an active object, so an inactive one with the same name can't hide the live
	/// button.
	/// </summary>
	static bool On(string button)
	{
		return Find(button).GetComponent<Button>().interactable;
	}

	[Fact]
	public void BrowsingSlidesThroughTheSixBallsWithTheirPricesAndAbilities()
	{
		// Launch loads level 8 and then runs a frame, so Start has already filled in the texts.
		Launch(8, "NoOfCoinsCollected=42");
		Assert.Equal("42", TextOf("CoinsText"));
		Assert.False(On("PreviousBtn"));
		Assert.True(Find("SelectButton").activeSelf);
		Assert.Contains("clip played: Anim1to2", Run("tap BallsSelection.NextAnim"));
		Assert.Equal("100", TextOf("BallPrice"));
		Assert.True(Find("BuyButton").activeSelf);
		Assert.False(Find("SelectButton").activeSelf);
		Run("tap BallsSelection.NextAnim", "tap BallsSelection.NextAnim");
		Assert.Equal(("300", "Score Doubler"), (TextOf("BallPrice"), TextOf("CharText")));
		Run("tap BallsSelection.NextAnim");
		Assert.Equal(("500", "Two Life Chances"), (TextOf("BallPrice"), TextOf("CharText")));
		Assert.True(On("NextBtn"));
		Run("tap BallsSelection.NextAnim");
		Assert.Equal(("1000", "Three Life Chances"), (TextOf("BallPrice"), TextOf("CharText")));
		Assert.False(On("NextBtn"));
		Assert.Contains("clip played: Anim6to5", Run("tap BallsSelection.PreviousAnim"));
		Assert.True(On("PreviousBtn"));
	}

	[Fact]
	public void BuyingTakesThePriceAndTheBallStaysBoughtOnTheNextVisit()
	{
		Launch(8, "NoOfCoinsCollected=350");
		Assert.Contains("sound played: BuySound", Run("tap BallsSelection.NextAnim", "tap BallsSelection.NextAnim", "tap BallsSelection.BuyBall"));
		// The third ball costs 300, so 350 - 300 leaves 150 coins.
		Assert.Equal((150, 1), (Pref("NoOfCoinsCollected"), Pref("IsBall3Bought?")));
		Assert.Equal("150", TextOf("CoinsText"));
		Assert.True(Find("SelectButton").activeSelf);
		Assert.False(Find("BuyButton").activeSelf);
		// Each load clears every object, so here the SelectButton can only come from the saved
		// pref.
		Run("tap BallsSelection.MainMenu", "tap MainMenuFunctions.BallsSelection", "tap BallsSelection.NextAnim", "tap BallsSelection.NextAnim");
		Assert.True(Find("SelectButton").activeSelf);
	}

	[Fact]
	public void BuyingNeedsEnoughCoins()
	{
		Launch(8, "NoOfCoinsCollected=99");
		Run("tap BallsSelection.NextAnim", "tap BallsSelection.BuyBall");
		Assert.True(Find("NotEnoughMoney").activeSelf);
		// Pref gives -1 for an unset key, so the ball's key was never written.
		Assert.Equal((99, -1), (Pref("NoOfCoinsCollected"), Pref("IsBall2Bought?")));
		Assert.True(Find("BuyButton").activeSelf);
	}

	[Fact]
	public void SelectingSavesTheBallAndGoesToTheThemes()
	{
		Launch(8, "IsBall2Bought?=1");
		var said = Run("tap BallsSelection.NextAnim", "tap BallsSelection.SelectBall");
		Assert.Equal(2, Pref("BallSelected"));
		Assert.Contains("ad shown: interstitial", said);
		// LoadLevel only takes effect at the end of the frame, and the tap's frame has ended by
		// now.
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void BackAndEscapeLoadTheMenu()
	{
		Launch(8);
		Run("tap BallsSelection.MainMenu");
		Assert.Equal(0, Application.loadedLevel);
		// Going back into the shop first means Escape has a screen to leave.
		Run("tap MainMenuFunctions.BallsSelection", "key Escape");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AFinishedRewardedAdAdds50Coins()
	{
		Launch(8, "NoOfCoinsCollected=5");
		// Launch resets the ad stub's result to Finished, so the reward callback gets Finished.
		Run("tap BallsSelection.ShowUnityAd");
		Assert.Equal((55, "55"), (Pref("NoOfCoinsCollected"), TextOf("CoinsText")));
	}
}
