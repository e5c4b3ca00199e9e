// Stand-in for the Chartboost plug-in (not its code): no ad is fetched; showing prints which ad
// would be shown.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location)
		{
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost interstitial shown");
		}
	}
}
