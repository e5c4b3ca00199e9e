// Stand-in for Unity Ads (not its code): an ad is always ready and is watched to the end, unless a
// test turns the switch below.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Set only by a test, for the no-ads popup.</summary>
		public static bool noAdReadyForTest;

		public static bool IsReady()
		{
			return !noAdReadyForTest;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads video shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
