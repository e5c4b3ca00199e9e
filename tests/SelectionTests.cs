/*
 * Covers the car and level selection screens: browsing cars, paying tyres to unlock one, level
 * pages and lock states, starting a level, and unlocking a level by ad. Lock flags hold "0" for
 * locked, "1" for open and "2" for cleared; tests seed them in PlayerPrefs before Cars or Levels
 * opens the screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SelectionTests : GameTest
{
	[Fact]
	public void CarBrowsingShowsLockPriceAndArrows()
	{
		Cars();
		// Car 0 is open: START, no lock and no previous arrow.
		Assert.Equal("START", Text("tmunlockplay"));
		Assert.False(Active("lockscenario"));
		Assert.False(Active("btnPrev"));
		Run("tap btnNext");
		Assert.True(Active("car1"));
		Assert.False(Active("car0"));
		Assert.Equal("UNLOCK", Text("tmunlockplay"));
		Assert.Equal("100", Text("txUnlockValue"));
		Assert.True(Active("lockscenario"));
		Assert.True(Active("btnPrev"));
		Run("tap btnNext", "tap btnNext", "tap btnNext");
		Assert.True(Active("car4"));
		Assert.False(Active("btnNext"));
		// At car 4 the next arrow is hidden, so a tap cannot reach it.
		Assert.Contains("cannot touch btnNext", Run("tap btnNext"));
		Run("tap btnPrev");
		Assert.True(Active("car3"));
		Assert.True(Active("btnNext"));
		Run("tap btnBack", "frames 55");
		// After Back the car panel is shrunk, so the lock's world scale is 0.
		Assert.Equal(0, Obj("lockscenario").transform.lossyScale.x);
		Run("tap menubtnPlay", "frames 55", "tap btnPrev", "tap btnPrev", "tap btnPrev");
		Assert.True(Active("car0"));
		Assert.False(Active("txUnlockValue"));
	}

	[Fact]
	public void CarIndexWrapsRoundBothWays()
	{
		Cars();
		mainmenu menu = Get<mainmenu>("Main Camera");
		// Calling processButtonsUp directly skips the hidden arrow, so previous from car 0 wraps
		// to 4 and next from 4 wraps to 0.
		menu.processButtonsUp(new ObserverTouch { TouchCollider = Get<Collider>("btnPrev") });
		Assert.Equal(4, mainmenu.selectedCar);
		Assert.True(Active("car4"));
		menu.processButtonsUp(new ObserverTouch { TouchCollider = Get<Collider>("btnNext") });
		Assert.Equal(0, mainmenu.selectedCar);
	}

	[Fact]
	public void ExactlyEnoughTyresUnlockACarForGood()
	{
		// Exactly 100 tyres meet car 1's price of 100, leaving 100 - 100 = 0 and opening the car
		// for good.
		PlayerPrefs.SetInt("totaltyres", 100);
		Cars();
		Run("tap btnNext", "tap btnGO", "frames 55");
		Assert.Equal(1, Scale("PopUpUnlockCar"));
		Run("tap btnUnlockDone", "frames 55");
		Assert.Equal(0, PlayerPrefs.GetInt("totaltyres"));
		Assert.Equal("0", Text("txTotaltyres"));
		Assert.Equal("1", PlayerPrefs.GetString("player1locked"));
		Assert.Equal("START", Text("tmunlockplay"));
		Assert.False(Active("lockscenario"));
		Assert.Equal(1, Scale("CarObject"));
		Run("tap btnGO", "frames 55");
		Assert.Equal(1, Scale("LevelObject"));
	}

	[Fact]
	public void OneTyreTooFewOpensTheFailPopup()
	{
		// At 99, one short of the price, the fail popup opens and nothing is spent.
		PlayerPrefs.SetInt("totaltyres", 99);
		Cars();
		Run("tap btnNext", "tap btnGO", "frames 55");
		Assert.Equal(1, Scale("PopUpUnlockCarFail"));
		Assert.Equal(0, Scale("PopUpUnlockCar"));
		Run("tap btnUnlockFailStore", "frames 55");
		Assert.Equal(1, Scale("popupStore"));
		Run("tap btnStoreBack", "frames 55");
		Assert.Equal(1, Scale("CarObject"));
		Assert.Equal(99, PlayerPrefs.GetInt("totaltyres"));
		Assert.Equal("0", PlayerPrefs.GetString("player1locked"));
	}

	[Fact]
	public void GoShowsEachLevelsStateAndBackReturns()
	{
		CommonFunctions.savePlayerData();
		// Flag "2" shows level 0 cleared, "1" shows level 1 open, and level 2, never set, shows
		// locked.
		PlayerPrefs.SetString("level0locked", "2");
		PlayerPrefs.SetString("level1locked", "1");
		Levels();
		Assert.Equal(1, Scale("LevelObject"));
		Assert.True(Active("0/cleared"));
		Assert.False(Active("0/lock"));
		Assert.True(Active("1/unlock"));
		Assert.True(Active("2/lock"));
		Assert.False(Active("2/unlock"));
		Run("tap levelbtnBack", "frames 55");
		Assert.Equal(mainmenu.LevelStatus.carselection, mainmenu.levelstatus);
		Assert.Equal(1, Scale("CarObject"));
	}

	[Fact]
	public void LevelPagesSlideWithinTheirBounds()
	{
		Levels();
		Assert.Contains("cannot touch levelbtnPrev", Run("tap levelbtnPrev"));
		Run("tap levelbtnNext", "frames 70");
		// After 70 frames page 0 has slid out to x -40 and page 1 in to -0.5; going back mirrors
		// this with page 1 at 40.
		Assert.Equal(-40, Obj("levelPage0").transform.position.x, 3);
		Assert.Equal(-0.5f, Obj("levelPage1").transform.position.x, 3);
		Assert.False(Active("levelbtnNext"));
		Assert.True(Active("levelbtnPrev"));
		Run("tap levelbtnPrev", "frames 70");
		Assert.Equal(40, Obj("levelPage1").transform.position.x, 3);
		Assert.Equal(-0.5f, Obj("levelPage0").transform.position.x, 3);
		Assert.False(Active("levelbtnPrev"));
	}

	[Fact]
	public void TappingAnOpenLevelLoadsItWithTheCar()
	{
		PlayerPrefs.SetString("level0locked", "1");
		PlayerPrefs.SetString("level1locked", "1");
		PlayerPrefs.SetString("player0locked", "1");
		Levels();
		// Tapping open level 1 saves car 0 as selectedcar and loads gameplay with that level and
		// car.
		Assert.Contains("scene gameplay", Run("tap 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("selectedcar"));
		Assert.True(Active("level1"));
		Assert.False(Active("level0"));
		Assert.True(Active("player0"));
		Run("press btnAccelerate", "frames 50");
		Assert.True(Obj("player0").transform.position.z > 2);
	}

	[Fact]
	public void WatchingAnAdOpensALockedLevel()
	{
		Levels();
		// Locked level 3 opens the ad popup; watching the ad saves "1" and shows the level as
		// open.
		Run("tap 3", "frames 55");
		Assert.Equal("menu", Engine.scene);
		Assert.Equal(1, Scale("popupunlocklevel"));
		Run("tap btnlevelUnlockDone", "frames 55");
		Assert.Equal("1", PlayerPrefs.GetString("level3locked"));
		Assert.True(Active("3/unlock"));
		Assert.Equal(1, Scale("LevelObject"));
		Assert.Equal(0, Scale("popupunlocklevel"));
	}

	[Fact]
	public void NoAdReadyShowsTheNoAdsPopup()
	{
		// With no ad ready, the no-ads popup opens and level 3 stays "0".
		Advertisement.noAdReadyForTest = true;
		Levels();
		Run("tap 3", "frames 55", "tap btnlevelUnlockDone", "frames 55");
		Assert.Equal(1, Scale("popupNoAds"));
		Assert.Equal("0", PlayerPrefs.GetString("level3locked"));
		Run("tap btnNoAdsBack", "frames 55");
		Assert.Equal(1, Scale("LevelObject"));
		Run("tap 3", "frames 55", "tap btnlevelUnlockBack", "frames 55");
		Assert.Equal(0, Scale("popupunlocklevel"));
		Assert.Equal(1, Scale("LevelObject"));
	}
}
