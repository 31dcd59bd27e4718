// Stand-in for Unity (UnityEngine), not Unity itself: Social, Unity's gateway to the sign-in and leaderboard service,
// which is not rebuilt: signing in and reporting a score answer false, and there is no leaderboard to show.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Game Center's platform. MenuUI.cs imports this namespace and calls nothing in it.
	public class GameCenterPlatform
	{
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: no leaderboard service here");
		}

		class LocalUser : ILocalUser
		{
			public string userName
			{
				get { return ""; }
			}

			public string id
			{
				get { return ""; }
			}

			public bool underage
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}
		}
	}
}
