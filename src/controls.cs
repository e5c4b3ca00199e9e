/*
 * Runs the driving HUD. Touches on the ObserverColliders in allColliders become held flags for
 * turning, accelerating and braking, set on press and cleared on release. Gear, pause, resume,
 * control mode and sensitivity act only on release. The static flags outlive the object, so Awake
 * resets them and also writes default control mode and sensitivity into PlayerPrefs, which Start
 * then reads back. Update advances the shown time unless the game is stopped or paused, and
 * dispTyreCnt counts the tyres collected.
 */
using System;
using UnityEngine;

/// <summary>
/// The gameplay HUD: steering, throttle, brake, gear and pause buttons, the settings popup with the
/// control mode and sensitivity, the elapsed time and the collected tyres.
/// </summary>
public class controls : MonoBehaviour
{
	public static bool isGameStopped;
	public static bool isPaused;
	public static bool isGearFwd = true;

	public bool isTurnLeft;
	public bool isTurnRight;
	public bool isAccelerate;
	public bool isBrake;

	public ObserverCollider[] allColliders;
	public GameObject allbuttons;
	public GameObject popupSettings;
	public GameObject btnLeft;
	public GameObject btnRight;
	public GameObject btnSteering;
	public TextMesh txTime;
	public TextMesh dispScore;
	public TextMesh txSensitivity;

	public TimeSpan tsTotalTime;
	public int cntTyre;
	private gameplay objGamePlay;

	/// <summary>
	/// Statics survive a scene reload, so each new gameplay starts unpaused, not stopped and in
	/// forward gear.
	/// </summary>
	void Awake()
	{
		isGameStopped = false;
		isPaused = false;
		isGearFwd = true;

		// GameControl 0 is buttons, 1 tilt, 2 on-screen wheel.
		if (!PlayerPrefs.HasKey("GameControl"))
		{
			PlayerPrefs.SetInt("GameControl", 0);
		}
		if (!PlayerPrefs.HasKey("SteeringSensitivity"))
		{
			PlayerPrefs.SetFloat("SteeringSensitivity", 1);
		}
	}

	void Start()
	{
		// Needs an object named "scriptObject" that carries gameplay. Subscribing happens here,
		// after every object's Awake.
		objGamePlay = GameObject.Find("scriptObject").GetComponent<gameplay>();
		foreach (ObserverCollider oc in allColliders)
		{
			oc.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			oc.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
		}
		setControlMode(PlayerPrefs.GetInt("GameControl"));
		txSensitivity.text = PlayerPrefs.GetFloat("SteeringSensitivity") + "";
	}

	void Update()
	{
		if (isGameStopped || isPaused)
		{
			return;
		}
		// Scaled time is used, so nothing accumulates while timeScale is 0. For example, 125
		// seconds shows as "02:05".
		tsTotalTime += TimeSpan.FromSeconds(Time.deltaTime);
		txTime.text = string.Format("{0:00}:{1:00}", (int)tsTotalTime.TotalMinutes, tsTotalTime.Seconds);
	}

	public void dispTyreCnt()
	{
		cntTyre++;
		dispScore.text = cntTyre + "";
	}

	public void processButtonsDown(ObserverTouch source)
	{
		// Only the four held controls react to the press. Every other button acts on release.
		string name = source.TouchCollider.name;
		if (name == "btnLeft")
		{
			isTurnLeft = true;
		}
		else if (name == "btnRight")
		{
			isTurnRight = true;
		}
		else if (name == "btnAccelerate")
		{
			isAccelerate = true;
		}
		else if (name == "btnBrake")
		{
			isBrake = true;
		}
	}

	public void processButtonsUp(ObserverTouch source)
	{
		string name = source.TouchCollider.name;
		if (name == "btnLeft")
		{
			isTurnLeft = false;
		}
		else if (name == "btnRight")
		{
			isTurnRight = false;
		}
		else if (name == "btnAccelerate")
		{
			isAccelerate = false;
		}
		else if (name == "btnBrake")
		{
			isBrake = false;
		}
		else if (name == "btnGear")
		{
			isGearFwd = !isGearFwd;
		}
		else if (name == "btnPause")
		{
			isPaused = true;
			// timeScale 0 halts scaled time and physics steps until resume sets it back to 1.
			Time.timeScale = 0;
			popupSettings.SetActive(true);
			objGamePlay.AllSoundOff();
		}
		else if (name == "btnResume")
		{
			isPaused = false;
			Time.timeScale = 1;
			popupSettings.SetActive(false);
			objGamePlay.AllSoundOn();
		}
		else if (name == "btnModeButtons")
		{
			setControlMode(0);
		}
		else if (name == "btnModeTilt")
		{
			setControlMode(1);
		}
		else if (name == "btnModeWheel")
		{
			setControlMode(2);
		}
		else if (name == "btnSensitivityUp" || name == "btnSensitivityDown")
		{
			// Sensitivity moves in steps of 0.5 between 0.5 and 4.
			float sensitivity = PlayerPrefs.GetFloat("SteeringSensitivity") + (name == "btnSensitivityUp" ? 0.5f : -0.5f);
			// For example, 4 + 0.5 = 4.5 clamps back to 4, and 0.5 - 0.5 = 0 clamps to 0.5.
			sensitivity = Mathf.Clamp(sensitivity, 0.5f, 4);
			PlayerPrefs.SetFloat("SteeringSensitivity", sensitivity);
			txSensitivity.text = sensitivity + "";
		}
	}

	/// <summary>
	/// Saves the control mode and shows the left/right buttons for mode 0 and the wheel for mode 2.
	/// </summary>
	private void setControlMode(int mode)
	{
		// Mode 1, tilt, hides both the left/right buttons and the wheel.
		PlayerPrefs.SetInt("GameControl", mode);
		btnLeft.SetActive(mode == 0);
		btnRight.SetActive(mode == 0);
		btnSteering.SetActive(mode == 2);
	}
}
