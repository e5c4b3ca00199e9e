/*
 * Checks the shared helpers: spinning scenery, the scaleAnim tween, tween data objects, the
 * internet check, ad pacing and the game-services calls on CommonFunctions, each read back through
 * transforms, fields or the log.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class HelperTests : GameTest
{
	[Fact]
	public void SpinnersTurnOnTheirAxis()
	{
		Play(0);
		// After 49 frames each spinner stands at its expected angle about its own axis, to the
		// nearest degree.
		Run("frames 49");
		Assert.Equal(90, GameObject.Find("goldtyre").transform.eulerAngles.y, 0);
		Assert.Equal(120, Obj("fan").transform.eulerAngles.z, 0);
		Assert.Equal(30, Obj("windmill").transform.eulerAngles.z, 0);
		Assert.Equal(45, Obj("gate").transform.eulerAngles.x, 0);
		Assert.Equal(60, Obj("hammer").transform.eulerAngles.y, 0);
		Assert.Equal(90, Obj("spinring").transform.eulerAngles.z, 0);
		Assert.Equal(180, Obj("flag").transform.eulerAngles.y, 0);
		Assert.Equal(40, Obj("bar").transform.eulerAngles.x, 0);
	}

	[Fact]
	public void ScaleAnimScalesWithITween()
	{
		Menu();
		Common.scaleAnim(Obj("txTotaltyres"), new Vector3(2, 3, 1), 0.5f);
		// A 0.5-second scale tween has reached its exact target scale after 26 frames.
		Run("frames 26");
		Assert.Equal(new Vector3(2, 3, 1).ToString(), Obj("txTotaltyres").transform.localScale.ToString());
	}

	[Fact]
	public void TweenDataCarriesItsType()
	{
		TweenPositionObject move = new TweenPositionObject { tweenValue = new Vector3(1, 2, 3) };
		Assert.Equal(TweenType.TweenAlpha, new TweenAlphaObject().tweenType);
		Assert.Equal(TweenType.TweenPosition, move.tweenType);
		Assert.Equal(TweenType.TweenRotation, new TweenRotationObject().tweenType);
		Assert.Equal(2, move.tweenValue.y);
	}

	[Fact]
	public void InternetCheckNeedsANetworkRoute()
	{
		Assert.True(CommonFunctions.CheckInternetConnection());
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(CommonFunctions.CheckInternetConnection());
	}

	[Fact]
	public void AdMobShowsOnEveryThirdCallAndTurnsAlternate()
	{
		Menu();
		// Six calls show only two interstitials, one for every third call.
		for (int i = 0; i < 6; i++)
			CommonFunctions.showAdMobWithDelay();
		Assert.Equal(2, Regex.Matches(Log(), "AdMob InterstitialAd shown").Count);
		// showTurnAds alternates: the first call shows an AdMob interstitial and the second a
		// Chartboost one, so the AdMob count stays at 3.
		CommonFunctions.showTurnAds();
		Assert.Equal(3, Regex.Matches(Log(), "AdMob InterstitialAd shown").Count);
		CommonFunctions.showTurnAds();
		Assert.Equal(3, Regex.Matches(Log(), "AdMob InterstitialAd shown").Count);
		Assert.Contains("Chartboost interstitial shown", Log());
	}

	[Fact]
	public void GameServicesSignInReportAndSignOut()
	{
		Menu();
		CommonFunctions.ReportLeaderboardWithGlobalID(250);
		CommonFunctions.LoadUsers(new[] { "friend" });
		Assert.Contains("New score. = 250", Log());
		Assert.Contains("Currunt user. = User friend", Log());
		// After sign-out, reporting a score logs a failure, and a later AuthenticateUser signs the
		// local user in again.
		CommonFunctions.SignOut();
		Assert.False(CommonFunctions.IsAuthenticated());
		CommonFunctions.ReportLeaderboardWithGlobalID(300);
		Assert.Contains("ffailed", Log());
		CommonFunctions.AuthenticateUser();
		Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
	}
}
