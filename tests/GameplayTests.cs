/*
 * Plays whole gameplay scenes through the GameTest helpers: Play picks a level and car, Run feeds
 * command strings such as press, tap, frames, place, enter and hit, and the results are read back
 * through Obj, Get, Text, Scale, static flags and PlayerPrefs. Save states are written before
 * Play, so they are in place when the scene starts. Failed and Cleared bring a level to its end
 * popup for the popup-button test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
	[Fact]
	public void LevelStartActivatesTheChosenLevelAndCarAndTheCamerasFollow()
	{
		Play(3, 2);
		Assert.True(Active("level3"));
		Assert.False(Active("level0"));
		Assert.True(Active("player2"));
		Assert.False(Active("player0"));
		Assert.StartsWith("sky", RenderSettings.skybox.name);
		// The car is placed at z 30, and after 30 frames the main camera sits 5 above and 10
		// behind it, at (0, 5, 20); vectors are compared through ToString, so only the printed
		// digits must match.
		Run("place player2 0 0 30", "frames 30");
		Assert.Equal(new Vector3(0, 5, 20).ToString(), Obj("Main Camera").transform.position.ToString());
		Assert.Equal(23, Obj("Main Camera").transform.eulerAngles.x, 2);
		Vector3 toCar = Obj("player2").transform.position - Obj("cam0").transform.position;
		// A dot product above 0.99 keeps cam0's forward within about 8 degrees of the line to the
		// car, because acos 0.99 is about 8.1 degrees.
		Assert.True(Vector3.Dot(Obj("cam0").transform.forward, toCar.normalized) > 0.99f);
	}

	[Fact]
	public void AcceleratingMovesTheCarAndReverseGearBacksIt()
	{
		Play(0);
		Run("press btnAccelerate", "frames 50");
		Car car = Car();
		// After 50 frames held, the throttle reads 0.51 to three decimals, short of full, yet the
		// car is already past z 2.
		Assert.Equal(0.51f, car.motorInput, 3);
		Assert.True(car.motorSpeed > 5);
		Assert.True(Obj("player0").transform.position.z > 2);
		Assert.True(car.steeringAngle < 50);
		Run("release btnAccelerate", "tap btnGear", "press btnAccelerate", "frames 200");
		Assert.False(controls.isGearFwd);
		Assert.True(car.motorInput < 0);
		Assert.True(Get<Rigidbody>("player0").velocity.z < 0);
	}

	[Fact]
	public void BrakingLetsGoOfTheThrottleAndStopsTheCarWithoutTurningBack()
	{
		Play(0);
		Run("press btnAccelerate", "frames 100");
		Rigidbody body = Get<Rigidbody>("player0");
		float speed = body.velocity.z;
		// Braking must zero motorInput, and after 100 frames the speed lies between 0 and half its
		// earlier value, so the car never turns back.
		Run("release btnAccelerate", "press btnBrake", "frames 100");
		Assert.Equal(0, Car().motorInput);
		Assert.InRange(body.velocity.z, 0, speed / 2);
		Run("frames 300");
		Assert.Equal(0, Car().motorSpeed, 3);
		Assert.Equal(0, body.velocity.z, 3);
		Run("release btnBrake", "tap btnGear", "press btnAccelerate", "frames 100");
		Assert.True(body.velocity.z < -1);
		Run("release btnAccelerate", "frames 300");
		Assert.Equal(0, Car().motorSpeed, 3);
		Assert.Equal(0, body.velocity.z, 3);
	}

	[Fact]
	public void SteeringTurnsTheCarAndTheCameraAndStraighteningStopsTheSlide()
	{
		Play(0);
		Transform car = Obj("player0").transform;
		Run("press btnAccelerate", "frames 100");
		Assert.Equal(Vector3.zero.ToString(), car.eulerAngles.ToString());
		Run("press btnLeft", "frames 100");
		float heading = car.eulerAngles.y;
		// Euler angles wrap at 360, so a left turn of 20 to 180 degrees reads as a heading from
		// 340 down to 180.
		Assert.InRange(heading, 180, 340);
		Assert.True(car.position.x < -1);
		Run("release btnLeft", "press btnRight", "frames 100");
		Assert.InRange(car.eulerAngles.y, heading + 10, 360);
		Run("release btnRight", "frames 100");
		// Once the wheel is straight, the velocity along the car's right axis is 0 to two
		// decimals, so no slide remains, and the camera yaw is within 1 degree of the car's.
		Assert.Equal(0, Vector3.Dot(Get<Rigidbody>("player0").velocity, car.right), 2);
		Assert.InRange(Obj("Main Camera").transform.eulerAngles.y - car.eulerAngles.y, -1, 1);
	}

	[Fact]
	public void ButtonSteeringRampsAndRecentres()
	{
		Play(0);
		Run("press btnLeft", "frames 9");
		// Nine frames give -0.2; after 69 frames full lock may overshoot by up to 0.03; nine
		// frames after release the input is back about 0.2.
		Assert.Equal(-0.2f, Car().steeringInput, 3);
		Assert.True(Obj("wheelFL").transform.localRotation.y < 0);
		Run("frames 60");
		Assert.InRange(Car().steeringInput, -1.03f, -1);
		Run("release btnLeft", "frames 9");
		Assert.InRange(Car().steeringInput, -0.83f, -0.79f);
		Run("press btnRight", "frames 100");
		Assert.InRange(Car().steeringInput, 1, 1.03f);
	}

	[Fact]
	public void TiltSteersOnlyWithinItsBand()
	{
		PlayerPrefs.SetInt("GameControl", 1);
		Play(0);
		Assert.False(Active("btnLeft"));
		Run("tilt 0.3", "frames 1");
		// Tilt 0.3 gives 0.15 and tilt -0.4 gives -0.2, half the tilt; tilt 0.8 is outside the
		// band and leaves the earlier 0.15.
		Assert.Equal(0.15f, Car().steeringInput, 3);
		Run("tilt 0.8", "frames 1");
		Assert.Equal(0.15f, Car().steeringInput, 3);
		Run("tilt -0.4", "frames 1");
		Assert.Equal(-0.2f, Car().steeringInput, 3);
	}

	[Fact]
	public void WheelSteeringFollowsThePointerAndRecentres()
	{
		PlayerPrefs.SetInt("GameControl", 2);
		Play(0);
		// The drag from 500 to 100 stores the 400 difference in wheelAngle; one frame later
		// steering reads full left, -1.
		Run("pointer 500", "press btnSteering", "pointer 100", "frames 1");
		Assert.Equal(400, Get<SteeringControl>("btnSteering").wheelAngle);
		Run("frames 1");
		Assert.Equal(-1, Car().steeringInput, 3);
		Run("release btnSteering", "frames 1");
		Assert.Equal(0, Car().steeringInput, 3);
	}

	[Fact]
	public void PauseStopsMutesAndTheSettingsChooseControls()
	{
		Play(0);
		Run("tap btnPause");
		Assert.True(controls.isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("popupSettings"));
		Assert.True(Get<AudioSource>("player0").mute);
		Assert.True(Get<AudioSource>("sndBgMusic").mute);
		// The wheel mode saves GameControl 2 and swaps the buttons; one step up gives 1.5, and
		// three steps down end at 0.5.
		Run("tap btnModeWheel", "tap btnSensitivityUp");
		Assert.Equal(2, PlayerPrefs.GetInt("GameControl"));
		Assert.True(Active("btnSteering"));
		Assert.False(Active("btnLeft"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("SteeringSensitivity"));
		Run("tap btnSensitivityDown", "tap btnSensitivityDown", "tap btnSensitivityDown");
		Assert.Equal("0.5", Text("txSensitivity"));
		Run("tap btnResume");
		Assert.False(controls.isPaused);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("popupSettings"));
		Assert.False(Get<AudioSource>("player0").mute);
	}

	[Fact]
	public void HudShowsTimeAndCollectedTyres()
	{
		Play(0);
		Run("frames 150", "enter goldtyre", "enter goldtyre");
		Assert.Equal("00:03", Text("txTime"));
		Assert.Equal("2", Text("txTyres"));
		Assert.Equal(2, Get<controls>("controlsUI").cntTyre);
	}

	[Fact]
	public void PickupsRingAndFallingSound()
	{
		Play(0);
		// One pickup leaves two goldtyre objects active and plays only the collect sound.
		Run("enter goldtyre");
		Assert.True(Get<AudioSource>("sndTyreCollect").isPlaying);
		Assert.False(Get<AudioSource>("sndCarFalling").isPlaying);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "goldtyre" && o.activeInHierarchy));
		Run("enter greenring");
		Assert.False(Active("greenring"));
		Assert.True(Get<AudioSource>("sndCarFalling").isPlaying);
	}

	[Fact]
	public void StuntZonesSwapCamerasInSlowMotionAndBack()
	{
		Play(0);
		Run("enter stuntzone1");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Car().camchange);
		Assert.False(Get<Camera>("Main Camera").enabled);
		Assert.True(Get<Camera>("zonecam").enabled);
		Assert.True(Get<AudioSource>("sndSlowMotionStart").isPlaying);
		Run("exit stuntzone1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Camera>("zonecam").enabled);
		Assert.True(Get<Camera>("Main Camera").enabled);
		// With the throttle held, stunt zone 0 enables exactly one of cam0 to cam2; leaving
		// disables all three and releases the throttle.
		Run("press btnAccelerate", "enter stuntzone0");
		Assert.False(Get<Camera>("Main Camera").enabled);
		Assert.Single(Array.FindAll(new[] { "cam0", "cam1", "cam2" }, c => Get<Camera>(c).enabled));
		Run("exit stuntzone0");
		Assert.False(Get<Camera>("cam0").enabled || Get<Camera>("cam1").enabled || Get<Camera>("cam2").enabled);
		Assert.False(Get<controls>("controlsUI").isAccelerate);
	}

	[Fact]
	public void FallingBelowTheLevelsHeightFailsIt()
	{
		Play(2);
		// Level 2 fails between heights -5.9 and -6.1: the higher place survives two frames, the
		// lower stops the game at once.
		Run("place player0 0 -5.9 0", "frames 2");
		Assert.False(controls.isGameStopped);
		Run("place player0 0 -6.1 0", "frames 1");
		Assert.True(controls.isGameStopped);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("allButtons"));
		Run("frames 12");
		Assert.Equal(1, Scale("popupLevelFailed"));
		Assert.Equal(1, CommonFunctions.delayCount);
	}

	[Fact]
	public void ClearingALevelScoresSavesAndOpensTheNext()
	{
		// Starting from 5 tyres, one collected plus a bonus of 10 shows 11 and saves 5 + 1 + 10 =
		// 16; flag "2" marks level 0 cleared and "1" opens level 1.
		CommonFunctions.savePlayerData();
		PlayerPrefs.SetInt("totaltyres", 5);
		Play(0);
		Run("enter goldtyre", "frames 100");
		string log = Run("hit finishline", "frames 12");
		Assert.Equal(1, Scale("popupLevelCleared"));
		Assert.Equal("1", Text("lblTyers"));
		Assert.Equal("11", Text("lblTotalTyers"));
		Assert.Equal("1000", Text("lblScore"));
		Assert.Equal("1000", Text("lblTotalScore"));
		Assert.Equal("10", Text("lblBounsTyer"));
		Assert.Equal(16, PlayerPrefs.GetInt("totaltyres"));
		Assert.Equal(1000, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal("2", PlayerPrefs.GetString("level0locked"));
		Assert.Equal("1", PlayerPrefs.GetString("level1locked"));
		Assert.Contains("New score. = 1000", log);
		Assert.Contains("AdMob InterstitialAd shown", log);
	}

	[Theory]
	[InlineData(70, 10500)]
	[InlineData(73, 8925)]
	[InlineData(77, 7875)]
	[InlineData(80, 6824)]
	[InlineData(81, 2625)]
	public void ScoreFallsByBracketOfFinishingTime(int seconds, int score)
	{
		Play(8);
		// The extra half second keeps each time off a bracket edge; against 10500 at 70 s the
		// scores are 85%, 75%, about 65% and 25%, and the level 8 bonus is 90.
		Get<controls>("controlsUI").tsTotalTime = TimeSpan.FromSeconds(seconds + 0.5);
		Run("hit finishline");
		Assert.Equal("0", Text("lblTyers"));
		Assert.Equal(score.ToString(), Text("lblScore"));
		Assert.Equal("90", Text("lblBounsTyer"));
	}

	[Fact]
	public void ClearingKeepsOtherFlagsAndOpensNothingPastTheLast()
	{
		CommonFunctions.savePlayerData();
		CommonFunctions.changeGameDictionary("level4locked", "2");
		CommonFunctions.changeGameDictionary("level5locked", "1");
		Play(4);
		Run("hit finishline");
		Assert.Equal("2", PlayerPrefs.GetString("level4locked"));
		Assert.Equal("1", PlayerPrefs.GetString("level5locked"));
		// Clearing level 19 creates no level20locked key.
		CommonFunctions.changeGameDictionary("level19locked", "1");
		Play(19);
		Run("hit finishline");
		Assert.Equal("2", PlayerPrefs.GetString("level19locked"));
		Assert.False(PlayerPrefs.HasKey("level20locked"));
	}

	void Failed(int level)
	{
		Play(level);
		Get<gameplay>("scriptObject").showLevelFailed();
		Run("frames 12");
	}

	void Cleared(int level)
	{
		Play(level);
		Run("hit finishline", "frames 12");
	}

	[Fact]
	public void PopupButtonsLeadHomeToLevelsOrReplay()
	{
		Failed(5);
		Assert.Contains("scene menu", Run("tap btnGmHome"));
		Assert.Equal(mainmenu.LevelStatus.menu, mainmenu.levelstatus);
		Assert.False(gameplay.isShowLevels);
		Failed(5);
		Run("tap btnGmLevels", "frames 55");
		Assert.Equal(1, Scale("LevelObject"));
		Failed(5);
		Assert.Contains("scene gameplay", Run("tap btnGmRestart"));
		Assert.Equal(0, Scale("popupLevelFailed"));
		Cleared(5);
		// Next from level 5 selects level 6; from level 19 it wraps to level 0.
		Assert.Contains("scene gameplay", Run("tap btnLCNext"));
		Assert.Equal(6, mainmenu.selectedLevel);
		Assert.True(Active("level6"));
		Cleared(19);
		Run("tap btnLCNext");
		Assert.Equal(0, mainmenu.selectedLevel);
		Cleared(0);
		Assert.Contains("scene gameplay", Run("tap btnLCRestart"));
		Cleared(0);
		Assert.Contains("scene menu", Run("tap btnLCHome"));
		Run("frames 55");
		Assert.Equal(1, Scale("MenuObject"));
		Cleared(0);
		Run("tap btnLCLevels", "frames 55");
		Assert.True(gameplay.isShowLevels);
		Assert.Equal(1, Scale("LevelObject"));
	}
}
