/*
 * Drives the menu scene from a fresh or seeded save: the tests set PlayerPrefs or static fields
 * such as levelstatus and isShowLevels before Menu, tap buttons with Run, then check which panel
 * is at full scale, text, audio and saved values. Waits of 55 frames let the panel animations
 * finish.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashFadesInThenLoadsTheMenu()
	{
		// After 55 frames the logo's alpha is about half; after 110 frames the menu scene has
		// loaded.
		Engine.Load("splash");
		Run("frames 55");
		Assert.InRange(Get<Renderer>("logo").material.color.a, 0.4f, 0.6f);
		Run("frames 55");
		Assert.Equal("menu", Engine.scene);
	}

	[Fact]
	public void FirstRunSeedsTheLockFlagsAndStartsTheServices()
	{
		Menu();
		Assert.Contains("AdMob BannerView shown", Log());
		// A first run seeds level 0 as open ("1") and the other levels and cars as locked ("0").
		Assert.Equal("1", PlayerPrefs.GetString("level0locked"));
		Assert.Equal("0", PlayerPrefs.GetString("level19locked"));
		Assert.Equal("0", PlayerPrefs.GetString("player4locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(1, Scale("MenuObject"));
		Assert.Equal(0, Scale("CarObject"));
		Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
	}

	[Fact]
	public void LaterRunsRestoreTheSave()
	{
		PlayerPrefs.SetString("level0locked", "2");
		PlayerPrefs.SetString("level1locked", "1");
		PlayerPrefs.SetInt("totaltyres", 42);
		PlayerPrefs.SetInt("GameSound", 0);
		PlayerPrefs.SetInt("selectedcar", 2);
		// With levelstatus set to carselection before loading, the menu opens on the car screen
		// with the saved car 2.
		mainmenu.levelstatus = mainmenu.LevelStatus.carselection;
		Menu();
		Assert.Equal("42", Text("txTotaltyres"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundOff", Get<Renderer>("menubtnSound").material.name);
		Assert.True(Active("car2"));
		Assert.False(Active("car0"));
		Assert.Equal(1, Scale("CarObject"));
		Assert.Equal(0, Scale("MenuObject"));
		Assert.Equal("2", CommonFunctions.getGameDictionaryData("level0locked"));
	}

	[Fact]
	public void GameplayCanAskForLevelSelection()
	{
		// isShowLevels set before Menu opens level selection, and level 0 shows as open.
		gameplay.isShowLevels = true;
		Menu();
		Assert.Equal(1, Scale("LevelObject"));
		Assert.Equal(mainmenu.LevelStatus.levelselection, mainmenu.levelstatus);
		Assert.True(Active("0/unlock"));
	}

	[Fact]
	public void SoundButtonSwitchesTheSound()
	{
		Menu();
		Run("tap menubtnSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal("soundOff", Get<Renderer>("menubtnSound").material.name);
		Run("tap menubtnSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("soundOn", Get<Renderer>("menubtnSound").material.name);
	}

	[Fact]
	public void InfoPopupOpensAndCloses()
	{
		Menu();
		Run("tap menubtnInfo", "frames 55");
		Assert.Equal(1, Scale("PopUpInfo"));
		Assert.Equal(0, Scale("MenuObject"));
		Run("tap btnInfoBack", "frames 55");
		Assert.Equal(0, Scale("PopUpInfo"));
		Assert.Equal(1, Scale("MenuObject"));
	}

	[Fact]
	public void PrivacyMoreGamesAndLeaderboardReachTheirServices()
	{
		Menu();
		CommonFunctions.ReportLeaderboardWithGlobalID(700);
		Assert.Contains("privacypolicy", Run("tap btnpravicy"));
		Assert.Contains("Chartboost interstitial shown", Run("tap menubtnMoreGames"));
		// The 700 reported earlier is listed under the configured leaderboard ID.
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 700", Run("tap menubtnLeaderBorad"));
	}

	[Fact]
	public void StoreRefusesAnUnpaidPurchaseAndGoesBack()
	{
		Menu();
		Run("tap menubtnStore", "frames 55");
		Assert.Equal(1, Scale("popupStore"));
		Assert.Equal("1500 TYRES", Text("btnProduct1/txProduct"));
		Run("tap btnProduct0");
		Assert.Equal(0, PlayerPrefs.GetInt("totaltyres"));
		Assert.Equal("PURCHASE FAILED", Text("txStoreMessage"));
		Run("tap btnStoreBack", "frames 55");
		Assert.Equal(0, Scale("popupStore"));
		Assert.Equal(1, Scale("MenuObject"));
	}

	[Fact]
	public void StorePaidPurchaseAddsTyres()
	{
		PlayerPrefs.SetInt("totaltyres", 10);
		Menu();
		Billing.payForTest = true;
		// Paying makes product 1, labelled 1500 TYRES, add to the 10 saved: 10 + 1500 = 1510, both
		// saved and shown.
		Run("tap menubtnStore", "frames 55", "tap btnProduct1");
		Assert.Equal(1510, PlayerPrefs.GetInt("totaltyres"));
		Assert.Equal("1510", Text("txTotaltyres"));
	}

	[Fact]
	public void EscapeQuitsFromTheMainMenuOnly()
	{
		Cars();
		// Escape does nothing on the car screen; after Back returns to the main menu it quits.
		Run("key escape");
		Assert.False(Engine.quit);
		Run("tap btnBack", "key escape");
		Assert.True(Engine.quit);
	}
}
