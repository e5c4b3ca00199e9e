// Stand-in for VoxelBusters Native Plugins (not its code): sign-in, leaderboard and billing
// services with the members the scripts call. Sign-in succeeds for a local player, reported scores
// are kept in memory, and a purchase is refused as unpaid unless a test sets Billing.payForTest.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.Utility
{
	public static class StringExtensions
	{
		public static string GetPrintableString(this string text)
		{
			return text ?? "null";
		}
	}
}

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardTimeScope { TODAY, WEEK, ALL_TIME }

	public class LeaderboardMetadata
	{
		public string GlobalID;
	}

	public class GameServicesSettings
	{
		public LeaderboardMetadata[] LeaderboardMetadataCollection = new LeaderboardMetadata[0];
	}

	public static class NPSettings
	{
		public static readonly GameServicesSettings GameServicesSettings = new GameServicesSettings();
	}

	public static class NPBinding
	{
		public static GameServices GameServices = new GameServices();
		public static Billing Billing = new Billing();
	}

	public class User
	{
		public string Identifier;

		public override string ToString()
		{
			return "User " + Identifier;
		}
	}

	public class LocalUser : User
	{
		public bool IsAuthenticated { get; private set; }

		public void Authenticate(Action<bool, string> onCompletion)
		{
			Identifier = "local player";
			IsAuthenticated = true;
			onCompletion(true, null);
		}

		public void SignOut(Action<bool, string> onCompletion)
		{
			IsAuthenticated = false;
			onCompletion(true, null);
		}
	}

	public class GameServices
	{
		public readonly LocalUser LocalUser = new LocalUser();
		readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public void LoadUsers(string[] userIDs, Action<User[], string> onCompletion)
		{
			onCompletion(userIDs.Select(id => new User { Identifier = id }).ToArray(), null);
		}

		public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
		{
			if (!LocalUser.IsAuthenticated)
			{
				onCompletion("not signed in");
				return;
			}
			List<long> list;
			scores.TryGetValue(globalID, out list);
			// Prints the stored scores, highest first, instead of opening the platform's
			// leaderboard screen as the plugin does.
			Debug.Log("Leaderboard " + globalID + ": " + string.Join(", ", (list ?? new List<long>()).OrderByDescending(s => s)));
			onCompletion(null);
		}

		public void ReportScoreWithGlobalID(string globalID, long score, Action<bool, string> onCompletion)
		{
			if (!LocalUser.IsAuthenticated)
			{
				onCompletion(false, "not signed in");
				return;
			}
			if (!scores.ContainsKey(globalID))
				scores[globalID] = new List<long>();
			scores[globalID].Add(score);
			onCompletion(true, null);
		}

		public int GetNoOfStepsForCompletingAchievement(string globalID)
		{
			// Always 1 in this stub for any ID, where the plugin gives the number of steps set for
			// that achievement.
			return 1;
		}

		public void ReportProgressWithGlobalID(string globalID, double progress, Action<bool, string> onCompletion)
		{
			if (!LocalUser.IsAuthenticated)
			{
				onCompletion(false, "not signed in");
				return;
			}
			achievements[globalID] = progress;
			onCompletion(true, null);
		}
	}

	public class BillingProduct
	{
		public string ProductIdentifier;
	}

	public class Billing
	{
		/// <summary>Set only by a test's own call: then a purchase is paid.</summary>
		public static bool payForTest;

		public void RequestForBillingProducts(string[] productIDs, Action<BillingProduct[], string> onCompletion)
		{
			// Returns a product for every ID at once without asking a store, unlike the plugin,
			// which queries the store.
			onCompletion(productIDs.Select(id => new BillingProduct { ProductIdentifier = id }).ToArray(), null);
		}

		public void BuyProduct(BillingProduct product, Action<bool, string> onCompletion)
		{
			if (payForTest)
				onCompletion(true, null);
			else
				onCompletion(false, "unpaid");
		}
	}
}
