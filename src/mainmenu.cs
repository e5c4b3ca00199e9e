/*
 * Runs the menu scene's three screens (main menu, car selection and level selection) and their
 * popups, showing each one by scaling its root object to 1 with iTween and hiding it by scaling to
 * 0. The static levelstatus chooses which of the three touch handlers reacts and which screen
 * Awake restores. Unlock states go through the CommonFunctions game dictionary, where "0" is
 * locked, "1" is unlocked and "2" is cleared. A car unlock spends tyres saved under "totaltyres";
 * a level unlock needs a finished Unity Ads video. The static selectedCar and selectedLevel stay
 * set when the "gameplay" scene loads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour {
			
			public ObserverCollider[] allColliders;
			public ObserverCollider[] levelColliders;
			public ObserverCollider[] MenuColliders;
			public GameObject[] cars;
			
			/// <summary>
			/// Index into cars. It is saved under the "selectedcar" key, and the camera scripts
			/// read it to find the GameObject named "player" plus this index.
			/// </summary>
			public static int selectedCar;
			private GameObject objLock;
			
			/// <summary>
			/// Tyre currency, cached from PlayerPrefs "totaltyres". It is read again before each
			/// unlock check.
			/// </summary>
			private int totaltyer;
			
			public TextMesh txUnlockValue;
			public TextMesh txTotaltyres;
			public TextMesh tmunlockplay;
			
			private Camera camGUI;
			private Transform trBtnNext;
			private Transform trBtnPrev;
			private Transform trBtnBack;
			private Transform trBtnlBack;
			private Transform trBtnlNext;
			private Transform trBtnlPrev;
			public GameObject popupLoading;
			
			bool isLoading = false;
			bool isSuccess = false;
			private AudioSource auButton;
			/// <summary>
			/// Cost of the car now shown. EnableCar sets it only when that car is locked, and the
			/// btnGO and btnUnlockDone handlers use it.
			/// </summary>
			private int intUnlockValue;
			/// <summary>
			/// Static, so it keeps its value across scene loads and Awake can return to the last
			/// screen. It starts as menu, the enum's first value.
			/// </summary>
			public static mainmenu.LevelStatus levelstatus;
			
			public Store objStore;
			private gameplay objGamePlay;

			public GameObject[] levels;
			public GameObject[] levelPages;
			public static int selectedLevel;

			public GameObject MenuObject;
			public GameObject CarObject;
			public GameObject LevelObject;
			public GameObject btnOK;
			public GameObject objSound;
			public GameObject popupunlocklevel;
			public GameObject popupNoAds;
			public GameObject PopUpInfo;
			public GameObject PopUpUnlockCarFail;
			public GameObject PopUpUnlockCar;
			public GameObject BtnNext;
			public GameObject BtnPrev;
			public GameObject btnprev;
			public GameObject btnnext;
			/// <summary>
			/// nextPage is the page being moved to, and currPage is the page that slides out; both
			/// are updated by the level-page arrows.
			/// </summary>
			public int nextPage;
			public int currPage;
			public static int carselected;
			private bool blnSound;
			public Material soundOn;
			public Material soundOff;

			void Awake () {			
				Screen.sleepTimeout = SleepTimeout.NeverSleep;		      	
		      	CommonFunctions.initAds ();
				CommonFunctions.ShowBannerAd ();
				
				// On first run no "level0locked" key exists yet, so default player data is saved
				// before it is read back below.
				if (!PlayerPrefs.HasKey ("level0locked")) {
					CommonFunctions.savePlayerData ();
				}
				
				CommonFunctions.getPlayerData ();
				// initial level status
				Time.timeScale = 1;			
				objStore = GameObject.Find ("storescript").GetComponent<Store> ();
				objGamePlay = GameObject.Find ("Main Camera").GetComponent<gameplay> ();
				auButton = GameObject.Find("sndButtonClick").GetComponent<AudioSource> ();
				objLock = GameObject.Find ("lockscenario");
				
				// Restores whichever screen levelstatus names by scaling it to 1 and the other two
				// to 0.
				if (levelstatus == LevelStatus.menu) {
					iTween.ScaleTo (LevelObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					iTween.ScaleTo (MenuObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
				} else if (levelstatus == LevelStatus.carselection) {
					iTween.ScaleTo (LevelObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
					iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
 
				} else if (levelstatus == LevelStatus.levelselection) {
					iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
					iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			

				} 	
								  
		  	}
		  
		  	// Use this for initialization
		  	 void Start () {
		  	 	
				// Signs in to the platform social service only on iPhone. The result is only
				// logged.
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					Social.localUser.Authenticate((bool success) => {
		            // handle success or failure
		            if (success) {
		                Debug.Log ("Authentication successful");
		                string userInfo = "Username: " + Social.localUser.userName + 
		                    "\nUser ID: " + Social.localUser.id + 
		                    "\nIsUnderage: " + Social.localUser.underage;
		                Debug.Log (userInfo);
		            }
		            else
		                Debug.Log ("Authentication failed");
		        	});
				}
				
				// Each collider group sends its touches to one handler pair. Each handler ignores
				// touches unless levelstatus matches its screen, so hidden screens do not react.
				foreach (ObserverCollider oc in allColliders)
				{
					oc.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
					oc.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
					
				} // end of foreach
				
				foreach (ObserverCollider oc in levelColliders)
				{
					oc.TouchUp += new ObserverColliderTouchEventHandler(levelButtonsUp);
					oc.TouchDown += new ObserverColliderTouchEventHandler(levelButtonsDown);
					
				} // end of foreach
				
				foreach (ObserverCollider oc in MenuColliders)
				{
					oc.TouchUp += new ObserverColliderTouchEventHandler(menuButtonsUp);
					oc.TouchDown += new ObserverColliderTouchEventHandler(menuButtonsDown);
					
				} // end of foreach
				// When gameplay.isShowLevels is set, the scene opens directly on level selection.
				if (gameplay.isShowLevels) {
					showLevels();
				}
				
				
				if (!PlayerPrefs.HasKey("totaltyres")) {
					PlayerPrefs.SetInt("totaltyres",0);
				}
				
				totaltyer = PlayerPrefs.GetInt("totaltyres");
				
				txTotaltyres.text = totaltyer+"";
				
				if (!PlayerPrefs.HasKey("GameSound")) {
					PlayerPrefs.SetInt("GameSound",1);
				}
				
				// A stored 1 means sound is on. The listener volume and the button material follow
				// this flag.
				blnSound = (PlayerPrefs.GetInt("GameSound") == 1)?true:false;
				
				if(blnSound){
					objSound.GetComponent<Renderer>().material= soundOn;
					AudioListener.volume=1f;
				}else{
					objSound.GetComponent<Renderer>().material= soundOff;
					AudioListener.volume=0f;
				}
				
				
				// Restores the saved car, or on first run saves index 0, before EnableCar shows
				// the car.
				if (PlayerPrefs.HasKey ("selectedcar")) {
					selectedCar=PlayerPrefs.GetInt("selectedcar");
				} else {
				selectedCar=0;
				PlayerPrefs.SetInt("selectedcar",0);
				}
				EnableCar (selectedCar);
				setNextPrevBtns ();
				// The page arrows are set for page 0 only when there is more than one level page.
				if (CommonFunctions.totalLevelPages > 1) {
					setNextPrevBtns (0);
				}
				
		 }
		 
		 void Update () {
		 	// Escape, which is also the Android back key, quits only from the main menu screen.
		 	if (Input.GetKeyDown(KeyCode.Escape)) {
		 		if (levelstatus == LevelStatus.menu) {
		 			Application.Quit();
		 		}
		 	}
		 }
		 
		 public void showLevels() {
			iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
			
			SetLevels ();
		}
		 
		 public void menuButtonsDown(ObserverTouch source) {
			
		} // end of menuButtonsDown
		 
		 // process button up event
		public void menuButtonsUp(ObserverTouch source) {
				
			// Buttons are told apart by their collider's GameObject name.
			string strBtnName = source.TouchCollider.name;	
			
			if (levelstatus != LevelStatus.menu)
				return;
			
			// play button click
			auButton.Play();
			
			if (strBtnName == "menubtnPlay") {
				levelstatus = LevelStatus.carselection;
				iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
				iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			} else if (strBtnName == "btnpravicy") {
				// Opens the privacy policy page in the system browser.
				Application.OpenURL ("http://www.alberelgames.com/privacypolicy.html");
			} else if (strBtnName == "menubtnMoreGames") {
				CommonFunctions.showChartBoost();
			} else if (strBtnName == "menubtnInfo") {
				iTween.ScaleTo (PopUpInfo, iTween.Hash ("x", 1, "y", 1, "time", 1));			
				iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			} else if (strBtnName == "btnInfoBack") {
				iTween.ScaleTo (MenuObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
				iTween.ScaleTo (PopUpInfo, iTween.Hash ("x", 0, "y", 0, "time", 1));			
				
			} else if (strBtnName == "menubtnSound") {
				if(blnSound){
					blnSound=false;
					AudioListener.volume=0f;
					PlayerPrefs.SetInt("GameSound",0);
					objSound.GetComponent<Renderer>().material= soundOff;
				}else{
					blnSound=true;
					AudioListener.volume=1f;
					PlayerPrefs.SetInt("GameSound",1);
					objSound.GetComponent<Renderer>().material= soundOn;
				}

			} else if (strBtnName == "menubtnLeaderBorad") {
				CommonFunctions.ShowLeaderboardUIWithGlobalID ();
			}else if (strBtnName == "menubtnStore") {
				// Fetches store products and hides the menu. levelstatus is not changed here.
				objStore.FetchProducts ();
				iTween.ScaleTo (MenuObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			}else if (strBtnName == "btnInfoBack") {
				iTween.ScaleTo (MenuObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
				iTween.ScaleTo (PopUpInfo, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			}


		}
		 
		 public void processButtonsDown(ObserverTouch source) {
			
		} // end of processButtonsDown
		 
		 // process button up event
		public void processButtonsUp(ObserverTouch source) {
				
				string strBtnName = source.TouchCollider.name;	
				
				if (levelstatus != LevelStatus.carselection)
					return;
				
					// play button click
					auButton.Play();
	
					if (strBtnName == "btnBack") {
						levelstatus = LevelStatus.menu;
						iTween.ScaleTo (MenuObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
						iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			

					} else if (strBtnName == "btnNext") {

						// Wraps past the last index. For example, with 5 cars, Next from index 4
						// goes to 0.
						selectedCar++;
						if (selectedCar > (cars.Length - 1)) {
							selectedCar = 0;
						}
						setNextPrevBtns();
						EnableCar (selectedCar);
					} else if (strBtnName == "btnPrev") {
						selectedCar--;
						if (selectedCar < 0) {
							selectedCar = cars.Length - 1;
						}
						setNextPrevBtns();
						EnableCar (selectedCar);

					} else if (strBtnName == "btnGO") {
						// EnableCar sets this label, so the text tells the handler whether the
						// shown car is playable ("START") or locked ("UNLOCK").
						if(tmunlockplay.text =="START"){
							SetLevels ();
							CommonFunctions.showStartApp ();
							// Saves the car now so that it is still selected after the scene
							// loads.
							PlayerPrefs.SetInt("selectedcar",selectedCar);
							
							iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
							iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			

						}else if(tmunlockplay.text =="UNLOCK"){
							totaltyer = PlayerPrefs.GetInt("totaltyres");	
							
							// For example, 300 tyres against a cost of 250 opens the confirm
							// popup, while 200 tyres opens the failure popup.
							if(totaltyer >= intUnlockValue){
								iTween.ScaleTo (PopUpUnlockCar, iTween.Hash ("x", 1, "y", 1, "time", 1));			
								iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			

							}else{
								iTween.ScaleTo (PopUpUnlockCarFail, iTween.Hash ("x", 1, "y", 1, "time", 1));			
								iTween.ScaleTo (CarObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			

							}
							
							
						}
	
						
					} else if (strBtnName == "btnUnlockDone") {
						// Spends the cost of the car shown. For example, 300 − 250 leaves 50,
						// which is saved below, and the car's "player<n>locked" entry becomes "1".
						totaltyer = totaltyer - intUnlockValue;
						
						txTotaltyres.text =totaltyer+"";
						
						CommonFunctions.changeGameDictionary("player"+selectedCar.ToString()+"locked","1");
						objLock.SetActive(false);
						
						Debug.Log(selectedCar);
						PlayerPrefs.SetInt("totaltyres",totaltyer);						
						
						iTween.ScaleTo (PopUpUnlockCar, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
						
						tmunlockplay.text ="START";
						
					} else if (strBtnName == "btnUnlockBack") {
						iTween.ScaleTo (PopUpUnlockCar, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			

					} else if (strBtnName == "btnUnlockFailBack") {
						iTween.ScaleTo (PopUpUnlockCarFail, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			

					}else if (strBtnName == "btnUnlockFailStore") {
						objStore.FetchProducts ();
						iTween.ScaleTo (PopUpUnlockCarFail, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					}
					
					
		}
		
		 public void levelButtonsDown(ObserverTouch source) {
			
		} // end of levelButtonsDown
		 
		 // process button up event
		public void levelButtonsUp(ObserverTouch source) {
				
				string strBtnName = source.TouchCollider.name;		
				
				Debug.Log(strBtnName);
				
				if (levelstatus != LevelStatus.levelselection)
					return;
								
				// play button click
				auButton.Play();

				
				// Level tiles are tagged "level" and named by their level index, so int.Parse
				// expects a numeric name and throws on any other.
				if ((source.TouchCollider.tag == "level")) {
					auButton.Play();
					selectedLevel=int.Parse(strBtnName);
					// A level marked "0" opens the watch-an-ad unlock popup. A level marked "1" or
					// "2" loads the gameplay scene directly.
					if(CommonFunctions.getGameDictionaryData("level"+strBtnName+"locked")=="0"){
						Debug.Log(selectedLevel);
						iTween.ScaleTo (popupunlocklevel, iTween.Hash ("x", 1, "y", 1, "time", 1));			
						iTween.ScaleTo (LevelObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					}else{
						popupLoading.SetActive(true);
						PlayerPrefs.SetInt("selectedcar",selectedCar);
						Application.LoadLevel("gameplay");
					}					
				
				} 
				
				if (strBtnName == "levelbtnBack") {
	
						levelstatus = LevelStatus.carselection;
						iTween.ScaleTo (CarObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
						iTween.ScaleTo (LevelObject, iTween.Hash ("x", 0, "y", 0, "time", 1));			
					
				} else if (strBtnName == "levelbtnNext" && nextPage < CommonFunctions.totalLevelPages - 1) {
					Debug.Log("next");
					if(nextPage < CommonFunctions.totalLevelPages - 1){
						currPage = nextPage;
						nextPage ++;
					}
					iTween.MoveTo(levelPages[currPage], iTween.Hash("x", -40f, "time", .3f,  "easetype", iTween.EaseType.easeInBack, "oncomplete", "showNextPage", "oncompleteparams", nextPage, "oncompletetarget", Camera.main.gameObject, "ignoretimescale", true));
											
				} else if (strBtnName == "levelbtnPrev") {
					Debug.Log("prev");
					// For example, from nextPage 1, currPage becomes 1 and nextPage 0. Page 1
					// slides out to x = 40 before page 0 comes in.
					if(nextPage > 0){
						currPage = nextPage;
						nextPage --;
					}
												
					iTween.MoveTo(levelPages[currPage], iTween.Hash("x", 40f, "time", .3f,  "easetype", iTween.EaseType.easeInBack, "oncomplete", "showNextPage", "oncompleteparams", nextPage, "oncompletetarget", Camera.main.gameObject, "ignoretimescale", true));
					
				}else if (strBtnName == "btnlevelUnlockDone") {
						// The ad result goes to HandleShowResult, which unlocks selectedLevel. If
						// no ad is ready, the unlock popup is swapped for the no-ads popup.
						ShowOptions options=new ShowOptions();
						options.resultCallback =HandleShowResult;
						
					if(Advertisement.IsReady()){
						Advertisement.Show(null,options);
					}else{
						iTween.ScaleTo (popupunlocklevel, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (popupNoAds, iTween.Hash ("x", 1, "y", 1, "time", 1));			

					}
										
					} else if (strBtnName == "btnlevelUnlockBack") {
						iTween.ScaleTo (popupunlocklevel, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
					} else if (strBtnName == "btnNoAdsBack") {
						iTween.ScaleTo (popupNoAds, iTween.Hash ("x", 0, "y", 0, "time", 1));			
						iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
					}
	
					
		}
		
		/// <summary>
		/// Car arrows: Prev is hidden at index 0 and Next is hidden at
		/// CommonFunctions.totalPlayerTrucks − 1. Both show in between.
		/// </summary>
		private void setNextPrevBtns(){
			if(selectedCar==0){
				btnprev.SetActive(false);
				btnnext.SetActive(true);
			}else if(selectedCar==CommonFunctions.totalPlayerTrucks-1){
				btnprev.SetActive(true);
				btnnext.SetActive(false);
			}else{
				btnprev.SetActive(true);
				btnnext.SetActive(true);
			}
		}
	
		private void doAnim (GameObject obj) {
			obj.SetActive (false);
		}
		
		/// <summary>
		/// Page arrows: Prev is hidden on page 0 and Next is hidden on the last of
		/// CommonFunctions.totalLevelPages. Both show in between.
		/// </summary>
		private void setNextPrevBtns(int pgNo){
			if(pgNo==0){
				BtnPrev.SetActive(false);
				BtnNext.SetActive(true);
			}else if(pgNo==CommonFunctions.totalLevelPages-1){
				BtnPrev.SetActive(true);
				BtnNext.SetActive(false);
			}else{
				BtnPrev.SetActive(true);
				BtnNext.SetActive(true);
			}
			
			
		}
		
		/// <summary>
		/// This is the iTween completion callback. It slides the chosen page to x = −0.5 over 1 s
		/// and refreshes the page arrows.
		/// </summary>
		private void showNextPage(int pageNo){
			iTween.MoveTo(levelPages[pageNo],iTween.Hash("x", -0.5f, "time", 1f));
			setNextPrevBtns(pageNo);
		}
		 
		 /// <summary>
		 /// Switches to level selection, so the level handler starts reacting. It then shows the
		 /// lock, unlock or cleared child of each of the first CommonFunctions.totalLevels tiles
		 /// for the values "0", "1" or "2". Any other value leaves the tile's children unchanged,
		 /// and levels must hold at least that many entries.
		 /// </summary>
		 public void SetLevels () {
			

			levelstatus = LevelStatus.levelselection;

		
			for (int i = 0; i < CommonFunctions.totalLevels; i++) {
				if (CommonFunctions.getGameDictionaryData ("level" + i.ToString () + "locked") == "0") {
					levels [i].transform.Find ("lock").gameObject.SetActive (true);
					levels [i].transform.Find ("unlock").gameObject.SetActive (false);
					levels [i].transform.Find ("cleared").gameObject.SetActive (false);
				} else if (CommonFunctions.getGameDictionaryData ("level" + i.ToString () + "locked") == "1") {
					levels [i].transform.Find ("lock").gameObject.SetActive (false);
					levels [i].transform.Find ("unlock").gameObject.SetActive (true);
					levels [i].transform.Find ("cleared").gameObject.SetActive (false);
				} else if (CommonFunctions.getGameDictionaryData ("level" + i.ToString () + "locked") == "2") {
					levels [i].transform.Find ("lock").gameObject.SetActive (false);
					levels [i].transform.Find ("unlock").gameObject.SetActive (false);
					levels [i].transform.Find ("cleared").gameObject.SetActive (true);
				}
			}
				
			
		}
		
		/// <summary>
		/// Hides every car, then shows the car at carNo. For a locked car ("0"), it parses the cost
		/// from "player&lt;n&gt;unlockvalue", shows the lock and sets the label to UNLOCK;
		/// otherwise it hides the lock and sets the label to START.
		/// </summary>
		private void EnableCar(int carNo){
			for (int i = 0; i < cars.Length; i++) {
				cars [i].SetActive (false);
				
			}
			
			cars [carNo].SetActive (true);
			
			if(CommonFunctions.getGameDictionaryData ("player"+ carNo.ToString() +"locked")=="0"){
				
				intUnlockValue =int.Parse(CommonFunctions.getGameDictionaryData ("player"+ carNo.ToString() +"unlockvalue"));
				
				txUnlockValue.text =intUnlockValue+"";

				tmunlockplay.text= "UNLOCK";
				
				objLock.SetActive(true);
				
			}else{
				objLock.SetActive(false);				
				tmunlockplay.text= "START";
				
			}
			
		}
		
		
	/// <summary>
	/// Only a Finished result unlocks the level and restores the level screen. Skipped or Failed
	/// leaves the popup open.
	/// </summary>
	void HandleShowResult(ShowResult result){
		
		Debug.Log("Done : "+result);
		
		if(result ==ShowResult.Finished){
			CommonFunctions.changeGameDictionary("level"+selectedLevel.ToString()+"locked","1");
			
			SetLevels();
			
			iTween.ScaleTo (popupunlocklevel, iTween.Hash ("x", 0, "y", 0, "time", 1));			
			iTween.ScaleTo (LevelObject, iTween.Hash ("x", 1, "y", 1, "time", 1));			
		}
			
	}
	
	public enum LevelStatus {menu,
							carselection,
							levelselection
						}
}
