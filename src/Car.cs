/*
 * Drives a four-wheeled Rigidbody car: each physics step turns steering and throttle input into
 * wheel yaw and a simulated motor speed, which it hands to every driven Wheel component. Awake
 * links the wheels back to this car and finds the UI controls. Start finds the gameplay object,
 * sets the centre of mass, marks the driven wheels and collects the side cameras. FixedUpdate
 * chooses its input source from the platform and the stored GameControl preference, checks the
 * level's fall-out height, then updates motorSpeed. Stunt triggers halve the time scale and switch
 * to a stunt camera until exit, and FixedUpdate does nothing while camchange is set.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public Transform wheelFL;
    public Transform wheelFR;
    public Transform wheelBL;
    public Transform wheelBR;

	public bool rearWheelSteering = false;
	public Vector3 centerOfMass;
 
    private Wheel scriptWheelFL;
    private Wheel scriptWheelFR;
    private Wheel scriptWheelBL;
    private Wheel scriptWheelBR;
 
    public float steeringInput;
    public float motorInput;
 
    public float motorTorque;
    public float motorAccel;
    public float motorSpeed;
    public float steeringAngle;


	public bool frontWheelSteering = true;
	public bool frontWheelDrive = true;
	public bool rearWheelDrive = true;
	public float minSteeringAngle = 6.0f;
	public float maxSteeringAngle = 50.0f;

	public float highSpeed = 19.0f;
 
	public float motorMass = 1.0f;
	public float motorDrag = 1.0f;
	public float maxAcceleration = 60.0f;
	public float maxMotorSpeed = 40.0f;
 
	public float minTorque = 35.0f;
	public float maxTorque = 45.0f;

    public float maxReverseSpeed = 10.0f;
 
    public float steeringInputIncr = 1.0f;
    public float motorInputIncr = 0.01f;

    public controls objControls;

    public SteeringControl objStrControl;

    public gameplay objGamePlay;

    /// <summary>
    /// Static, so the value is shared by every Car rather than held per instance.
    /// </summary>
    public static bool isGameOver=false;

    public AudioSource auTyreCollect, auSlowMotionStart, auSlowMotionEnd, auBgMusic;

    public GameObject cammain, camGUI;
    GameObject[] goSideCam;
    public bool camchange;
    private bool isStuntCameraCar = true;

    /// <summary>
    /// Number of side cameras looked up as cam0, cam1, cam2, and the exclusive upper bound for the
    /// random pick on tagstunt0.
    /// </summary>
    int stuntcamcnt = 3;
    /// <summary>
    /// Stays -1 until a tagstunt0 trigger picks an index.
    /// </summary>
    int sideCamIndex = -1;
//====================================
void Awake()
{
	scriptWheelFL = wheelFL.GetComponent<Wheel>();
	scriptWheelFR = wheelFR.GetComponent<Wheel>();
	scriptWheelBL = wheelBL.GetComponent<Wheel>();
	scriptWheelBR = wheelBR.GetComponent<Wheel>();
 
	scriptWheelFL.car = this;
	scriptWheelFR.car = this;
	scriptWheelBL.car = this;
	scriptWheelBR.car = this;

	// Found in Awake so both references exist before any FixedUpdate reads them.
	objControls = GameObject.Find("controlsUI").GetComponent<controls>();
	objStrControl = GameObject.Find("controlsUI/allButtons/btnSteering").GetComponent<SteeringControl>();
}
 // Use this for initialization
void Start ()
{
    objGamePlay = GameObject.Find("scriptObject").GetComponent<gameplay>();
	GetComponent<Rigidbody>().centerOfMass = centerOfMass;

	if(frontWheelDrive)
	{
		scriptWheelFL.driven = scriptWheelFR.driven = true;
	}
	if(rearWheelDrive)
	{
		scriptWheelBL.driven = scriptWheelBR.driven = true;
	}

    // The car's own AudioSource; stunt triggers pause it and exit resumes it.
    GetComponent<AudioSource>().Play();

    // Each camera must exist as cam0..cam2, or Find returns null and reading .gameObject throws.
    goSideCam = new GameObject[stuntcamcnt];
    for (int i = 0; i < stuntcamcnt; i++)
    {
        goSideCam[i] = GameObject.Find("cam"+i).gameObject;
    }
}

void LateUpdate()
{
    
}

//==================
 
void FixedUpdate ()
{
    // During a stunt camera the fall check, input and motor update are all skipped, so motorSpeed
    // and the wheel speeds keep their last values.
    if (camchange)
        return;

    // The fall-out height is read and parsed every step from the key for the selected level, for
    // example "level2gameover" for level 2; float.Parse throws if the stored text is not a number.
    if (transform.position.y < float.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel.ToString() + "gameover")))
    {
        isGameOver = true;
        controls.isGameStopped = true;
        controls.isPaused = true;
        objGamePlay.showLevelFailed();
    }

    // In the macOS editor, throttle comes from the Vertical axis and steering from the Horizontal
    // axis, unless control mode 2 is selected.
    if (Application.platform == RuntimePlatform.OSXEditor)
    {
        motorInput = Input.GetAxis("Vertical");
        if (PlayerPrefs.GetInt("GameControl") == 2)
        {
            // Wheel angle 50 with sensitivity 1 gives -0.25; the device branch uses 0.25 instead
            // of 0.5, so the same wheel gives -0.125 there.
            steeringInput = -(objStrControl.wheelAngle / 100) * (PlayerPrefs.GetFloat("SteeringSensitivity")*0.5f);
        }
        else
        {
            steeringInput = Input.GetAxis("Horizontal");
        }
    }
    else
    {

        if (PlayerPrefs.GetInt("GameControl") == 0) //button
        {

            if (objControls.isTurnLeft)
            {
                // Holding left lowers steering by steeringInputIncr times sensitivity per second.
                // The bound is checked before adding, so the value can step just past -1. With
                // defaults and a 0.02 s step that is -0.02 per step, about 50 steps to full lock.
                if (steeringInput >= -1)
                    steeringInput += Time.deltaTime * (-steeringInputIncr) * PlayerPrefs.GetFloat("SteeringSensitivity");
            }
            else
            {
                if (steeringInput < 0)
                    steeringInput += Time.deltaTime * (steeringInputIncr) * PlayerPrefs.GetFloat("SteeringSensitivity") ;
            }

            if (objControls.isTurnRight)
            {
                if (steeringInput <= 1)
                    steeringInput += Time.deltaTime * (steeringInputIncr) * PlayerPrefs.GetFloat("SteeringSensitivity");
            }
            else
            {
                if (steeringInput > 0)
                    steeringInput += Time.deltaTime * (-steeringInputIncr) * PlayerPrefs.GetFloat("SteeringSensitivity");
            }
        }
        else if (PlayerPrefs.GetInt("GameControl") == 1) //tilt
        {
            // Tilt only updates steering while normalized x lies within ±0.5, which caps it at
            // 0.25 times sensitivity; for example x 0.4 gives 0.2. Outside that band or in other
            // orientations, the previous value is kept.
            if (Input.acceleration.normalized.x <= 0.5f)
            {
                if (Input.acceleration.normalized.x >= -0.5f)
                {
                    if (Input.deviceOrientation == DeviceOrientation.LandscapeRight || Screen.orientation == ScreenOrientation.LandscapeRight)
                    {
                        steeringInput = Input.acceleration.normalized.x * PlayerPrefs.GetFloat("SteeringSensitivity") *0.5f;
                    }
                    else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft)
                    {
                        steeringInput = Input.acceleration.normalized.x * PlayerPrefs.GetFloat("SteeringSensitivity") * 0.5f;
                    }
                }
            }
        }
        else if (PlayerPrefs.GetInt("GameControl") == 2) //steering
        {
            steeringInput = -(objStrControl.wheelAngle / 100) * (PlayerPrefs.GetFloat("SteeringSensitivity") * 0.25f);
        }
    }

        // Throttle ramps 0.01 per physics step toward +1 or -1 depending on gear, and drops to
        // zero when released.
        if (objControls.isAccelerate)
        {
            if (controls.isGearFwd)
            {
                // At 0.01 per step, throttle climbs from zero to full in about 100 physics steps.
                if (motorInput <= 1)
                    motorInput += motorInputIncr;
            }
            else
            {
                if (motorInput > -1)
                    motorInput -= motorInputIncr;
            }
            
        }

        // Braking or coasting lets go of the throttle and bleeds 0.07 per step off motorSpeed,
        // clamped at zero so it never flips direction.
        if(objControls.isBrake || !objControls.isAccelerate)
        {
            motorInput = 0;
            if (motorSpeed > 0)
            {
                motorSpeed -= (motorInputIncr * 7);
                if (motorSpeed < 0)
                    motorSpeed = 0;
            }

            if (motorSpeed < 0)
            {
                motorSpeed += (motorInputIncr * 7);
                if (motorSpeed > 0)
                    motorSpeed = 0;
            }
        }
	 
	if(frontWheelSteering)
	{
		// Yaw comes from the direction (s, 0, 1-|s|) with s = steeringInput*steeringAngle/90. For
		// example, s = 0.5 gives (0.5, 0, 0.5), which is 45 degrees. steeringAngle here is the
		// value computed later in the previous step.
		wheelFL.localRotation = 
		wheelFR.localRotation = Quaternion.LookRotation(new Vector3(steeringInput*(steeringAngle / 90.0f), 0, 1 - Mathf.Abs(steeringInput * (steeringAngle / 90.0f))));
	}
	if(rearWheelSteering)
	{
		// Rear wheels take the opposite sign, so they turn against the front wheels.
		wheelBL.localRotation =
		wheelBR.localRotation = Quaternion.LookRotation(new Vector3(-steeringInput * (steeringAngle / 90.0f), 0, 1 - Mathf.Abs(steeringInput * (steeringAngle / 90.0f))));
	 
	}

    // For a pure yaw, y equals sin(angle/2), so y above 0.5 means more than 60 degrees; both front
    // wheels are then set from the left wheel's value.
    if ( wheelFL.localRotation.y>0.5f )
    {
        wheelFL.localRotation = new Quaternion(0, 0.5f, 0, 1);
        wheelFR.localRotation = new Quaternion(0, 0.5f, 0, 1);
    }
    else if (wheelFL.localRotation.y < -0.5f)
    {
        wheelFL.localRotation = new Quaternion(0, -0.5f, 0, 1);
        wheelFR.localRotation = new Quaternion(0, -0.5f, 0, 1);
    }
	
	if(frontWheelDrive || rearWheelDrive)
	{
		// Torque falls from maxTorque/30 at rest to minTorque/30 at maxMotorSpeed, scaled by
		// throttle. With defaults at full throttle that is 1.5 at speed 0 and about 1.33 at speed
		// 20. Lerp clamps, so reverse speeds use the maximum. The floor of 1 keeps the divisors
		// below and in AddForceOnMotor at least 1.
		motorTorque = Mathf.Lerp(maxTorque/30.0f, minTorque / 30.0f, motorSpeed/maxMotorSpeed)*Mathf.Abs(motorInput);
		if(motorTorque<1.0f)
			motorTorque = 1.0f;
		// Acceleration shrinks linearly toward zero at maxMotorSpeed, for example 30 at speed 20
		// with defaults.
		motorAccel = Mathf.Lerp(maxAcceleration, 0, motorSpeed / maxMotorSpeed);
		
		// Steering range narrows with body speed: 50 degrees at rest, 28 at 9.5, and 6 from
		// highSpeed (19) upward.
		steeringAngle = Mathf.Lerp(maxSteeringAngle, minSteeringAngle, this.GetComponent<Rigidbody>().velocity.magnitude /highSpeed );
		// Acceleration and drag only apply inside the open range from -maxReverseSpeed to
		// maxMotorSpeed; outside it, only the brake or coast branch changes motorSpeed.
		if(motorSpeed<maxMotorSpeed && motorSpeed>-maxReverseSpeed)
			motorSpeed += (motorInput * (motorAccel / motorMass)) * Time.fixedDeltaTime;

		if (frontWheelDrive)
		{
			scriptWheelFL.speed = scriptWheelFR.speed = motorSpeed;
		}
		if(rearWheelDrive)
		{
			scriptWheelBL.speed = scriptWheelBR.speed = motorSpeed;
		}
		if(motorSpeed < maxMotorSpeed && motorSpeed>-maxReverseSpeed)
			motorSpeed += (-motorSpeed * motorDrag / motorTorque) * Time.fixedDeltaTime;
	}
}

/// <summary>
/// An external push is divided by current torque, so force 3 at torque 1.5 adds 2 to motorSpeed.
/// </summary>
public void AddForceOnMotor(float force)
{
	motorSpeed += force / motorTorque;
}
//--- miscelalenous -------------
private void OnTriggerEnter(Collider collider)
{
    if(collider.tag == "taggreenring")
    {
        collider.gameObject.SetActive(false);
    }
    else if(collider.tag == "gameover")
    {
        
    }
    else if (collider.name == "goldtyre")
    {
        auTyreCollect.Play();
        objControls.dispTyreCnt();
        Destroy(collider.gameObject);
    }
    else if (collider.tag == "tagstunt0" || collider.tag== "tagstunt1")
    {
        Debug.Log(collider.tag);
        // While one stunt camera is active, further stunt triggers are ignored.
        if (!camchange)
        {
            GetComponent<AudioSource>().Pause();
            auBgMusic.Pause();
            auSlowMotionStart.Play();

            // tagstunt1 uses the trigger's own child camera, so no index is picked.
            if (collider.tag == "tagstunt0")
            {
                // sideCamIndex is kept so ResetCam disables the same side camera on exit.
                sideCamIndex = UnityEngine.Random.Range(0, stuntcamcnt);
            }
            changeCam(collider.gameObject);
            camchange = true;
        }
    }
}
//-----------------------------
private void OnTriggerExit(Collider collider)
{
    if (collider.tag == "tagstunt0" || collider.tag == "tagstunt1")
    {
        ResetCam(collider.gameObject);
        GetComponent<AudioSource>().Play();
        auBgMusic.Play();
        auSlowMotionEnd.Play();
    }
}

/// <summary>
/// Switches to slow motion (timeScale is global) and hides the main camera. A tagstunt1 object must
/// have a Camera on its first child.
/// </summary>
void changeCam(GameObject go)
{
    Time.timeScale = 0.5f;
    cammain.GetComponent<Camera>().enabled = false;

    if (go.tag == "tagstunt0")
    {
        goSideCam[sideCamIndex].GetComponent<Camera>().enabled = true;
    }
    else if (go.tag == "tagstunt1")
    {
        go.transform.GetChild(0).GetComponent<Camera>().enabled = true;
    }

}


/// <summary>
/// Undoes changeCam. For tagstunt0 it relies on sideCamIndex still holding the index picked on
/// entry.
/// </summary>
void ResetCam(GameObject go)
{
    Time.timeScale = 1;
    Debug.Log(isStuntCameraCar);

    if (go.tag == "tagstunt0")
    {
        goSideCam[sideCamIndex].GetComponent<Camera>().enabled = false;
    }
    else if (go.tag == "tagstunt1")
    {
        go.transform.GetChild(0).GetComponent<Camera>().enabled = false;
    }

    cammain.GetComponent<Camera>().enabled = true;

    // Clearing every control flag makes the player press again; with isAccelerate false, the next
    // step coasts.
    objControls.isBrake = objControls.isAccelerate = objControls.isTurnLeft = objControls.isTurnRight = false;

    // Cleared last, which lets FixedUpdate resume its input and motor work.
    camchange = false;
}
//----------------------
void OnCollisionEnter(Collision collision)
{
    // The finish line is a solid collision, not a trigger.
    if (collision.gameObject.tag == "finishline")
    {
        objGamePlay.showLevelCleared();
    }
}

}
