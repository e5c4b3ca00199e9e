/*
 * Runs one gameplay scene. On wake it turns on the level and car picked in the menu by index and
 * picks a random skybox, then Start subscribes to touch-down and touch-up events on the UI
 * colliders. Touch-down only plays the click sound, while touch-up acts on the button name: it
 * sets static flags and reloads the "menu" or "gameplay" scene. showLevelFailed and
 * showLevelCleared freeze time, stop car audio and scale a popup in; the cleared path also grades
 * the run time, adds to stored totals and unlocks the next level. Awake must run before Start,
 * because GameObject.Find in Start only finds the car once it is active.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class gameplay : MonoBehaviour
{
    public ObserverCollider[] allColliders;
    public GameObject[] playercar;
    public GameObject[] levels;
    public Material[] matSkyBox;
    public GameObject popupLevelFailed;
    public GameObject allBtns;
    public GameObject popupLevelCleared;
    public GameObject popuploading;


    public bool isLoading;
    public bool isGameStopped;
    /// <summary>
    /// Static, so the value set just before each "menu" load in processButtonsUp outlives the scene
    /// change: true from the Levels buttons, false from the Home buttons.
    /// </summary>
    public static bool isShowLevels;
    public AudioSource auButton;
    private Car objCar;
    private controls objControls;
    public mainmenu objmainmenu;

    void Awake()
    {
        // Both popups set timeScale to 0, and that value persists across scene loads. Without this
        // reset, a restarted or next level would start frozen.
        Time.timeScale = 1;

        auButton = GameObject.Find("sndButtonClick").GetComponent<AudioSource>();
        objControls = GameObject.Find("controlsUI").GetComponent<controls>();

        // Indexes come from static mainmenu fields, so an index outside the array throws here
        // before Start runs.
        levels[mainmenu.selectedLevel].SetActive(true);
        playercar[mainmenu.selectedCar].SetActive(true);

        // The int overload of Random.Range excludes its upper bound, so any material in the array
        // can be chosen.
        RenderSettings.skybox = matSkyBox[UnityEngine.Random.Range(0, matSkyBox.Length)];
    }
    void Start()
    {
        foreach (ObserverCollider allCollider in this.allColliders)
        {
            // Each scene load creates a new instance, and that instance subscribes both handlers
            // to every collider in the array.
            allCollider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
            allCollider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
        }
        // Relies on the car objects being named "player" plus their index, such as "player2" for
        // selectedCar 2.
        objCar = GameObject.Find("player" + mainmenu.selectedCar).GetComponent<Car>();

        Debug.Log("LEVEL NAME =\t" + mainmenu.selectedLevel);
    }
    void Update()
    {
        if (controls.isGameStopped || controls.isPaused)
        {
            return;
        }
    }
    public void processButtonsDown(ObserverTouch source)
    {
        string name = source.TouchCollider.name;
        // This check is separate from the name chain below, so a tagged button can also match a
        // name and play the sound twice.
        if (source.TouchCollider.tag == "tagmoregames")
        {
            auButton.Play();
        }
        if (name == "btnGmHome")
        {
            auButton.Play();
        }
        else if (name == "btnGmLevels")
        {
            auButton.Play();
        }
        else if (name == "btnGmRestart")
        {
            auButton.Play();
        }
        else if (name == "btnLCHome")
        {
            auButton.Play();
        }
        else if (name == "btnLCLevels")
        {
            auButton.Play();
        }
        else if (name == "btnLCRestart")
        {
            auButton.Play();
        }
        else if (name == "btnLCNext")
        {
            auButton.Play();
        }
    }

    public void processButtonsUp(ObserverTouch source)
    {
        string name = source.TouchCollider.name;
        string tag = source.TouchCollider.tag;
        if (tag == "tagmoregames")
        {
            int n = int.Parse(source.TouchCollider.name);
        }
        // Only the two Home buttons also reset mainmenu.levelstatus; the Levels buttons leave it
        // unchanged.
        if (name == "btnGmHome")
        {
            isShowLevels = false;
            // The loading popup is activated before the scene load is requested.
            popuploading.SetActive(true);
            Application.LoadLevel("menu");
            mainmenu.levelstatus = mainmenu.LevelStatus.menu;

        }
        if (name == "btnGmLevels")
        {
            isShowLevels = true;
            popuploading.SetActive(true);
            Application.LoadLevel("menu");
        }
        else if (name == "btnGmRestart")
        {
            popuploading.SetActive(true);
            Application.LoadLevel("gameplay");
        }
        else if (name == "btnLCLevels")
        {
            isShowLevels = true;
            popuploading.SetActive(true);
            Application.LoadLevel("menu");
        }
        else if (name == "btnLCHome")
        {
            isShowLevels = false;
            popuploading.SetActive(true);
            Application.LoadLevel("menu");
            mainmenu.levelstatus = mainmenu.LevelStatus.menu;
        }
        else if (name == "btnLCRestart")
        {
            // Of all the buttons, only this restart stops the car's music and engine source before
            // reloading.
            objCar.auBgMusic.Stop();
            objCar.GetComponent<AudioSource>().Stop();
            popuploading.SetActive(true);
            Application.LoadLevel("gameplay");
        }
        else if (name == "btnLCNext")
        {
            // Advances to the next level and wraps at the end. With totalLevels 10, level 3
            // becomes 4 and level 9 becomes 0; an index above 9 is left unchanged.
            if (mainmenu.selectedLevel < CommonFunctions.totalLevels - 1)
            {
                mainmenu.selectedLevel++;
            }
            else if (mainmenu.selectedLevel == CommonFunctions.totalLevels - 1)
            {
                mainmenu.selectedLevel = 0;
            }
            popuploading.SetActive(true);
            Application.LoadLevel("gameplay");
        }
    }
    public void showLevelFailed()
    {
        CommonFunctions.showAdMobWithDelay();
        objControls.allbuttons.SetActive(false);
        controls.isGameStopped = true;
        // A timeScale of 0 freezes gameplay, and "ignoretimescale" lets iTween still play the
        // 0.2-second scale-in.
        Time.timeScale = 0;
        objCar.GetComponent<AudioSource>().Stop();
        objCar.auBgMusic.Stop();

        iTween.ScaleTo(popupLevelFailed, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        objControls.popupSettings.SetActive(false);
    }
    public void showLevelCleared()
    {
        // Unlike the failed path, this scales the popup in before time is frozen and the buttons
        // are hidden.
        CommonFunctions.showTurnAds();
        iTween.ScaleTo(popupLevelCleared, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        Time.timeScale = 0;
        objControls.allbuttons.SetActive(false);

        controls.isGameStopped = true;
        objCar.GetComponent<AudioSource>().Stop();
        objCar.auBgMusic.Stop();

        Time.timeScale = 0;
        int targetTime, tscore, tyer, tyerbouns, newtscore = 0, newTyer = 0;
        int totalTyres = 0;

        // Per-level values are stored as strings under keys such as "level3time", so int.Parse
        // throws if a key holds no number.
        targetTime = int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "time"));
        tscore = int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "score"));
        tyer = int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "tyres"));
        tyerbouns = int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "bounstyer"));

        // Faster finishes score more. With targetTime 100, a time of 100 s or less gives the full
        // score and tyres. Up to 105 s gives 85%, up to 110 s gives 75%, and up to 115 s gives 65%
        // with no tyres. Anything slower gives 25%.
        if ((int)objControls.tsTotalTime.TotalSeconds <= targetTime)
        {
            newtscore = tscore;
            newTyer = tyer;
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds <= targetTime + (int)(targetTime * 0.05f))
        {
            newtscore = (int)(tscore * 0.85f);
            newTyer = (int)(tyer * 0.85f);
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds <= targetTime + (int)(targetTime * 0.1f))
        {
            newtscore = (int)(tscore * 0.75f);
            newTyer = (int)(tyer * 0.75f);
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds <= targetTime + (int)(targetTime * 0.15f))
        {
            newtscore = (int)(tscore * 0.65f);
            newTyer = 0;
        }
        else
        {
            newtscore = (int)(tscore * 0.25f);
            newTyer = 0;
        }
        // The tyre total adds the collected count and the level bonus, whatever time tier was
        // reached. GetInt returns 0 for a missing key, so the first clear starts both totals from
        // zero.
        PlayerPrefs.SetInt("totaltyres", PlayerPrefs.GetInt("totaltyres") + objControls.cntTyre + tyerbouns);
        PlayerPrefs.SetInt("totalscore", PlayerPrefs.GetInt("totalscore") + newtscore); 

        if (Application.platform == RuntimePlatform.Android)
        {
            // Reports the cumulative total score, not this level's score, and only on Android.
            CommonFunctions.ReportLeaderboardWithGlobalID(PlayerPrefs.GetInt("totalscore"));
        }


        
        // A "1" on the current level becomes "2", and a "0" on the next level becomes "1" (the
        // last level has no next one); other values are left as they are.
        if (CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel.ToString() + "locked") == "1")
        {
            CommonFunctions.changeGameDictionary("level" + mainmenu.selectedLevel + "locked", "2");
        }
        // This guard keeps the unlock from reading a key past the last level.
        if (mainmenu.selectedLevel < CommonFunctions.totalLevels - 1)
        {
            if (CommonFunctions.getGameDictionaryData("level" + (mainmenu.selectedLevel + 1) + "locked") == "0")
            {
                CommonFunctions.changeGameDictionary("level" + (mainmenu.selectedLevel + 1) + "locked", "1");
            }
            
        }
        totalTyres=objControls.cntTyre+tyerbouns;
        // The collected-tyres label copies the live on-screen score text, while the total-tyres
        // label shows the collected count plus the bonus.
        GameObject.Find("popupLevelCleared/data_CollectedTyer/lblTyers").GetComponent<TextMesh>().text = string.Empty+objControls.dispScore.text;
        GameObject.Find("popupLevelCleared/data_TotalTyer/lblTotalTyers").GetComponent<TextMesh>().text = string.Empty + totalTyres.ToString();
        GameObject.Find("popupLevelCleared/data_Score/lblScore").GetComponent<TextMesh>().text = string.Empty + newtscore.ToString();
        GameObject.Find("popupLevelCleared/data_TotalScore/lblTotalScore").GetComponent<TextMesh>().text = string.Empty + PlayerPrefs.GetInt("totalscore").ToString();
        GameObject.Find("popupLevelCleared/data_BounsTyer/lblBounsTyer").GetComponent<TextMesh>().text = string.Empty + int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "bounstyer"));
    }

    /// <summary>
    /// Mute silences the sources without stopping them, so AllSoundOn lets any clip that is still
    /// playing be heard again.
    /// </summary>
    public void AllSoundOff()
    {
        objCar.auTyreCollect.mute = true;
        objCar.auSlowMotionEnd.mute = true;
        objCar.auBgMusic.mute = true;
        objCar.auSlowMotionStart.mute = true;
        objCar.GetComponent<AudioSource>().mute = true;
    }
    public void AllSoundOn()
    {
        objCar.auTyreCollect.mute = false;
        objCar.auSlowMotionEnd.mute = false;
        objCar.auBgMusic.mute = false;
        objCar.auSlowMotionStart.mute = false;
        objCar.GetComponent<AudioSource>().mute = false;
    }

}
