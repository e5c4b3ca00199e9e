/*
 * Holds game-wide static state and helpers. The first part is a string-keyed table of per-level
 * and per-truck settings, whose lock flags are persisted through PlayerPrefs. The rest covers
 * interstitial and banner ad loading and rotation, and leaderboard and achievement calls through
 * NPBinding.GameServices. The table starts from hard-coded defaults: getPlayerData overwrites only
 * the lock flags from PlayerPrefs, and changeGameDictionary writes one key to both the table and
 * PlayerPrefs. The ad methods share one static interstitial and one banner view, each recreated on
 * every load, and initAds starts ad loading and sign-in on Android only.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using ChartboostSDK;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class CommonFunctions : MonoBehaviour
{
	/// <summary>
	/// These counts are the loop bounds in savePlayerData and getPlayerData, so they must match the
	/// player0 to player4 and level0 to level19 keys in gameDictionary; savePlayerData reads with
	/// the indexer and throws KeyNotFoundException for an index with no key.
	/// </summary>
	public static int totalPlayerTrucks =5;
	public static int totalLevels =20;
	public static int totalLevelPages=2;

	
	//*************************************************** 
	//turn based ads 
	public static int adTurn=0;
	
	//*************************************************** 
	//Admob ads 
	private static string AdMobBannerId = "YOUR_ADMOB_BANNER_ID";
	private static string AdMobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
	
	//leaderboard
    public static string HighScoresId = "YOUR_LEADERBOARD_ID";//android id
				
	
	//*************************************************** 
	//chartBoost ads 
	private static string CBAppId ="YOUR_CHARTBOOST_APP_ID";
	private static string CBAppSignature =  "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	//unity ad
	private static string UnityAdsID = "YOUR_UNITY_ADS_ID";
	
	//************* Admob Ads ******************************* 
	private static GoogleMobileAds.Api.InterstitialAd interstitial;
	
	private static BannerView bannerView;
	//******************** end ********************** 
	
	public static eLeaderboardTimeScope m_timeScope;

	/// <summary>
	/// Keys are built as "level" or "player", then the index, then a field name, and every value is
	/// a string that callers parse themselves; in these defaults only level0locked and
	/// player0locked start as "1".
	/// </summary>
	private static Dictionary<string, string>   gameDictionary= new Dictionary<string, string>(){
			{"level0locked","1"}, {"level0gameover","-100"},{"level0time","13"},{"level0score","1000"},{"level0tyres","5"},{"level0bounstyer","10"},{"level0unlockvalue","000"},
			{"level1locked","0"}, {"level1gameover","-30"},{"level1time","21"},{"level1score","2000"},{"level1tyres","7"},{"level1unlockvalue","100"},{"level1bounstyer","20"},
			{"level2locked","0"}, {"level2gameover","-6"},{"level2time","17"},{"level2score","3500"},{"level2tyres","10"},{"level2unlockvalue","200"},{"level2bounstyer","30"},
			{"level3locked","0"}, {"level3gameover","-20"},{"level3time","25"},{"level3score","5000"},{"level3tyres","15"},{"level3unlockvalue","300"},{"level3bounstyer","40"},
			{"level4locked","0"}, {"level4gameover","-6"},{"level4time","30"},{"level4score","6200"},{"level4tyres","20"},{"level4unlockvalue","400"},{"level4bounstyer","50"},
			{"level5locked","0"}, {"level5gameover","-190"},{"level5time","37"},{"level5score","7500"},{"level5tyres","25"},{"level5unlockvalue","500"},{"level5bounstyer","60"},
			{"level6locked","0"}, {"level6gameover","-7"},{"level6time","41"},{"level6score","8000"},{"level6tyres","30"},{"level6unlockvalue","600"},{"level6bounstyer","70"},
			{"level7locked","0"}, {"level7gameover","-60"},{"level7time","51"},{"level7score","9300"},{"level7tyres","35"},{"level7unlockvalue","700"},{"level7bounstyer","80"},
			{"level8locked","0"}, {"level8gameover","-22"},{"level8time","70"},{"level8score","10500"},{"level8tyres","40"},{"level8unlockvalue","800"},{"level8bounstyer","90"},
			{"level9locked","0"}, {"level9gameover","-335"},{"level9time","77"},{"level9score","11000"},{"level9tyres","45"},{"level9unlockvalue","900"},{"level9bounstyer","100"},
			{"level10locked","0"}, {"level10gameover","-35"},{"level10time","96"},{"level10score","12500"},{"level10tyres","50"},{"level10unlockvalue","1000"},{"level10bounstyer","110"},
			{"level11locked","0"}, {"level11gameover","-15"},{"level11time","54"},{"level11score","15000"},{"level11tyres","60"},{"level11unlockvalue","1100"},{"level11bounstyer","120"},
			{"level12locked","0"}, {"level12gameover","-23"},{"level12time","115"},{"level12score","15500"},{"level12tyres","65"},{"level12unlockvalue","1200"},{"level12bounstyer","130"},
			{"level13locked","0"}, {"level13gameover","-15"},{"level13time","90"},{"level13score","16200"},{"level13tyres","70"},{"level13unlockvalue","1300"},{"level13bounstyer","140"},
			{"level14locked","0"}, {"level14gameover","-52"},{"level14time","75"},{"level14score","17000"},{"level14tyres","75"},{"level14unlockvalue","1400"},{"level14bounstyer","150"},
			{"level15locked","0"}, {"level15gameover","-50"},{"level15time","95"},{"level15score","17800"},{"level15tyres","80"},{"level15unlockvalue","1500"},{"level15bounstyer","160"},
			{"level16locked","0"}, {"level16gameover","-15"},{"level16time","90"},{"level16score","18500"},{"level16tyres","85"},{"level16unlockvalue","1600"},{"level16bounstyer","170"},
			{"level17locked","0"}, {"level17gameover","-10"},{"level17time","130"},{"level17score","20000"},{"level17tyres","90"},{"level17unlockvalue","1700"},{"level17bounstyer","180"},
			{"level18locked","0"}, {"level18gameover","-5"},{"level18time","110"},{"level18score","22000"},{"level18tyres","100"},{"level18unlockvalue","1800"},{"level18bounstyer","190"},
			{"level19locked","0"}, {"level19gameover","-5"},{"level19time","160"},{"level19score","25000"},{"level19tyres","110"},{"level19unlockvalue","2000"},{"level19bounstyer","200"},
	
			{"player0locked","1"},{"player0unlockvalue","0"},
			{"player1locked","0"},{"player1unlockvalue","100"},
			{"player2locked","0"},{"player2unlockvalue","250"},
			{"player3locked","0"},{"player3unlockvalue","750"},
			{"player4locked","0"},{"player4unlockvalue","950"},
	
			};

	/// <summary>
	/// showTurnAds flips this between 0 and 1 on each call to choose which ad network shows next.
	/// </summary>
	public static int AdTurn=0;
	public static int DelayAdTurn=0;
				
	public static string getGameDictionaryData(string levelKey)
	{
		// Throws KeyNotFoundException for a key not in the dictionary.
		return gameDictionary[levelKey];
	}
				
	/// <summary>
	/// Remove does nothing for a missing key, so this pair works as an insert-or-replace and never
	/// throws on a new key; the same value is also written to PlayerPrefs under the same key.
	/// </summary>
	public static void changeGameDictionary(string key,string val)
	{
		gameDictionary.Remove(key);
		gameDictionary.Add(key, val);
		PlayerPrefs.SetString(key,val);
	}
	
	/// <summary>
	/// Only the lock flags are copied to PlayerPrefs; times, scores, tyre counts and unlock values
	/// stay as they are in the in-memory table.
	/// </summary>
	public static void savePlayerData()
	{
		for(int i=0;i<totalLevels;i++)
		{
			PlayerPrefs.SetString("level"+i+"locked", gameDictionary["level"+i+"locked"]);
			Debug.Log(getGameDictionaryData("level"+i+"locked"));
		}
		
		for(int i=0;i<totalPlayerTrucks;i++)
		{
			PlayerPrefs.SetString("player"+i+"locked", gameDictionary["player"+i+"locked"]);
		}
		
		
	}
	
	/// <summary>
	/// PlayerPrefs.GetString without a default returns an empty string for a key never written, and
	/// that value then replaces the table's default lock flag for that key.
	/// </summary>
	public static void getPlayerData()
	{
		for(int i=0;i<totalLevels;i++)
		{
			gameDictionary.Remove("level"+i+"locked");
			gameDictionary.Add("level"+i+"locked",PlayerPrefs.GetString("level"+i+"locked"));
		}
		
		for(int i=0;i<totalPlayerTrucks;i++)
		{
			gameDictionary.Remove("player"+i+"locked");
			gameDictionary.Add("player"+i+"locked",PlayerPrefs.GetString("player"+i+"locked"));
		}
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// Wi-Fi or LAN and carrier data both count as connected; internetReachability reports only
	/// what kind of network is available, not whether a server answers.
	/// </summary>
	public static bool CheckInternetConnection(){
		bool isConnected = false;
		if(Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			isConnected=true;
		}
		return isConnected;
	}
	
	//****************************************************** 
	
	public static void initAds()
	{

		// Every other platform skips ad loading, the Chartboost cache and leaderboard sign-in.
		if(Application.platform==RuntimePlatform.Android)
		{
			LoadBannerAd();
			
			LoadFullScreenAd();
			
			Chartboost.cacheInterstitial (CBLocation.Default);
			

			
			InitLeaderboard();
			
		}
	}
	
	
	/// <summary>
	/// Each call alternates networks: with AdTurn 0 it shows the AdMob interstitial, or starts a
	/// fresh load if none is ready; with AdTurn 1 it shows Chartboost and reloads AdMob. Calls
	/// therefore go AdMob, Chartboost, AdMob and so on. interstitial must already exist from
	/// initAds or LoadFullScreenAd.
	/// </summary>
	public static void showTurnAds()
	{
		if(CommonFunctions.AdTurn==0)
		{
			CommonFunctions.AdTurn=1;//next is other
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}
			else
			{
				LoadFullScreenAd();
			}
			
			// Caching here means a Chartboost ad can be ready when the next call takes the AdTurn
			// 1 branch.
			Chartboost.cacheInterstitial (CBLocation.Default);
		}
		else if(CommonFunctions.AdTurn==1)
		{
			CommonFunctions.AdTurn=0;//next is Admob
			
			LoadFullScreenAd();
			
			Chartboost.showInterstitial (CBLocation.Default);
		}
	}
	
	public static void showStartApp()
	{
		delayCountStartApp++;
	}
	
	public static int delayCount=0;
	public static int delayCountStartApp=0;
	/// <summary>
	/// On Android a loaded interstitial shows only when delayCount is a multiple of three. For
	/// example, calls 1 and 2 reload, call 3 shows, calls 4 and 5 reload, and call 6 shows. Because
	/// LoadFullScreenAd destroys and recreates the instance, each reload on a non-multiple discards
	/// an ad that was already loaded.
	/// </summary>
	public static void showAdMobWithDelay()
	{
		delayCount++;
		
		if(Application.platform==RuntimePlatform.Android)
		{
		if(interstitial.IsLoaded())
		{
			if(delayCount%3==0)
			{
				interstitial.Show();
			}
			else
			{
				LoadFullScreenAd();
			}
		}
		else
		{
			LoadFullScreenAd();
		}
		}
		else{
			LoadFullScreenAd();
		}
	}
	
	
	/// <summary>
	/// Shows whatever Chartboost has cached for the default location, as done through initAds or
	/// showTurnAds.
	/// </summary>
	public static void showChartBoost()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			Chartboost.showInterstitial (CBLocation.Default);
		}
	}
	
	public static void LoadFullScreenAd(){

		Debug.Log("Load Full Screen ADS");
		// Each call destroys the previous InterstitialAd and creates a new one, so only the latest
		// instance is ever shown.
		if (interstitial != null)
			interstitial.Destroy ();
		interstitial = new InterstitialAd (AdMobInterstitialId);
		// Register for ad events.
		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.OnAdOpening += HandleOnAdOpened;
		interstitial.OnAdClosed += HandleOnAdClosed;
		// Load an interstitial ad.
		AdRequest request = new AdRequest.Builder().Build();
		// Loading is asynchronous and reports through the handlers registered above, so IsLoaded
		// can still be false right after this call.
		interstitial.LoadAd(request);
	}
	
	public static void LoadBannerAd()
	{
		
	}
	
	public static void ShowBannerAd()
	{
		Debug.Log("Banner ADS");
		// Each call destroys the earlier BannerView before creating another, so banners do not
		// stack. It shares the interstitial event handlers, so the logs do not tell the two ad
		// types apart.
		if (bannerView != null)
			bannerView.Destroy();
		bannerView = new BannerView(AdMobBannerId, AdSize.Banner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.OnAdLoaded += HandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		bannerView.OnAdOpening += HandleOnAdOpened;
		bannerView.OnAdClosed += HandleOnAdClosed;
		
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		
		// Show is called straight after the request, before HandleOnAdLoaded has reported any
		// result.
		bannerView.Show();
	}
	
	
	/// <summary>
	/// All four handlers only log through both print and Debug.Log; none retries or changes state,
	/// so a failed load stays failed until the next LoadFullScreenAd or ShowBannerAd call.
	/// </summary>
	public static void HandleOnAdLoaded(object sender, EventArgs args)
	{

		MonoBehaviour.print("HandleAdLoaded event received");
		Debug.Log ("OnLoaded banner");

	}
	
	
	public static void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
		Debug.Log ("OnAdFailedToLoad banner ");

	}
	
	public static void HandleOnAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
		Debug.Log ("HandleOnAdOpened banner");

	}
	
	public static void HandleOnAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
		Debug.Log ("HandleOnAdClosed banner ");
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Additional info text holder.
	/// </summary>
	protected static string[] m_additionalInfoTexts=new string[0];
	
	
	/// <summary>
	/// The request call back results holder.
	/// </summary>
	protected static List<string> m_results = new List<string>();
	/// <summary>
	/// Appends the given string and adds them on list.
	/// </summary>
	/// <param name='_result'>
	/// Result text to be appended.
	/// </param>
	protected static void AppendResult(string _result)
	{
		// Adds to the messages already in m_results; the achievement callback calls it right after
		// AddNewResult.
		m_results.Add(_result);
	}
	/// <summary>
	/// Clears the existing results and add the new one.
	/// </summary>
	/// <param name='_result'>
	/// Result text to be appended.
	/// </param>
	protected static void AddNewResult(string _result)
	{
		// Clearing first means m_results only ever holds the lines from the latest request.
		m_results.Clear();
		m_results.Add(_result);
	}
	/// <summary>
	/// Appends the extra info texts on result.
	/// </summary>
	/// <param name='_infoTexts'>
	/// Info texts.
	/// </param>
	protected static void AddExtraInfoTexts(params string[] _infoTexts)
	{
		// A params call with no arguments passes an empty array rather than null, so that case
		// still replaces the stored texts with an empty array.
		if(_infoTexts == null)
		{
			//Doing nothing
			return;
		}
		
		m_additionalInfoTexts	= _infoTexts;
	}
	
	
	
	#region GameCenter Leaderbaord
	
	public static void InitLeaderboard()
	{
		
		
		// The metadata is read only to log how many leaderboards are configured; nothing else here
		// uses it.
		LeaderboardMetadata[] _metaData		= NPSettings.GameServicesSettings.LeaderboardMetadataCollection;
		int _leaderboardCount	= _metaData.Length;
		
		Debug.Log("LeaderBoardCounter = "+_leaderboardCount);
		
		// Sign-in is requested only when no local user is authenticated, so calling this again
		// after a successful login only logs.
		if(IsAuthenticated() == false)
		{
			Debug.Log("is Not Autho get auto");
			AuthenticateUser();
		}
		else
		{
			Debug.Log("is  already Autho");
		}
		
	}
	
	public static bool IsAuthenticated ()
	{
		return NPBinding.GameServices.LocalUser.IsAuthenticated;
	}
	
	
	public static void AuthenticateUser()
	{
		// The result arrives in this callback, so IsAuthenticated can still be false right after
		// AuthenticateUser returns; the error text is logged on success as well as failure.
		NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
			
			Debug.Log("Local user authentication finished.");
			Debug.Log("Error. = "+_error.GetPrintableString());
			
			if(_success)
			{
				Debug.Log("Login Success = "+NPBinding.GameServices.LocalUser);
			}

		});
	}
	
	
	public static void SignOut()
	{
		// Like authentication, sign-out reports through the callback, and the error is logged only
		// when it fails.
		NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) => {
			
			if(_success)
			{
				Debug.Log("Local user is signed out successfully!");
				
			}
			else
			{
				Debug.Log("Request to signout local user failed.");
				Debug.Log("Error. = "+_error.GetPrintableString());
			}
		});
	}
	
	
	
	
	
	
	public static void LoadUsers(string[] _userIDList)
	{
		//Passing the request to plugin
		NPBinding.GameServices.LoadUsers(_userIDList, (User[] _users, string _error) => {
			
			Debug.Log("Load users info request finished.");
			Debug.Log("Error. = "+_error.GetPrintableString());
			
			// The null check covers a failed request, in which no user array is returned and only
			// the error is logged.
			if(_users != null)
			{
				foreach (User _currentUser in _users)
				{
					Debug.Log("Currunt user. = "+_currentUser);
				}
			}
		});
		
	}
	
	public static void ShowLeaderboardUIWithGlobalID()
	{
		Debug.Log("Sending request to show leaderboard view.");	

		// HighScoresId picks the leaderboard, and m_timeScope holds the enum's default value until
		// a caller assigns it.
		NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(HighScoresId,m_timeScope, (_error) => {

			Debug.Log("Leaderboard view dismissed.");
			Debug.Log("Error. = "+_error.GetPrintableString());
			
		});
	}

	
	public static void ReportLeaderboardWithGlobalID(int _score)
	{
		// The score is sent as given, and the callback only logs the outcome with the leaderboard
		// id.
		NPBinding.GameServices.ReportScoreWithGlobalID(HighScoresId, _score, (_success, _error) => {
			
			if(_success){
				Debug.Log("Request to report score to leaderboard with GID finished successfully. = "+HighScoresId);
				Debug.Log("New score. = "+_score);
			}else{
				Debug.Log("Request to report score to leaderboard with GID ffailed. = "+HighScoresId);
				Debug.Log("Error. = "+_error.GetPrintableString());
			}
		});
	}
	#endregion
	
	#region GameCenter achievements
	public static void ReportProgressWithAchivementGlobalID(string _achievementGID)
	{
		// _maxSteps is not used. Progress is always reported as 100, so every call marks the
		// achievement complete.
		int _maxSteps = NPBinding.GameServices.GetNoOfStepsForCompletingAchievement(_achievementGID);
		double _progress= 100;
		
		NPBinding.GameServices.ReportProgressWithGlobalID(_achievementGID, _progress, (_status, _error) => {
			
			//Setting the info text to be shown along with result
			if(_status)
			{
				// AddNewResult clears m_results first, so after each report only its two lines
				// remain: the status and then either the percentage or the error.
				AddNewResult(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", _achievementGID));
				AppendResult(string.Format("Percentage completed= {0}.", _progress));
			}
			else
			{
				AddNewResult(string.Format("Request to report progress of achievement with GID= {0} failed.", _achievementGID));
				AppendResult(string.Format("Error= {0}.", _error.GetPrintableString()));
			}
		});
	}
	#endregion
}
