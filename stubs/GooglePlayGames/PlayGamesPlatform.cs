// Stand-in for the Google Play Games plugin's platform (the sign-in service is not rebuilt): the device's
// signed-in account is the environment variable PLAY_GAMES_ACCOUNT; with none, sign-in fails. Reports and the
// leaderboard and achievement screens are printed instead of sent or shown.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		/// <summary>Makes this platform Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(Report("score " + score + " to leaderboard " + board, board));
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback(Report("progress " + progress + " of achievement " + achievementID, achievementID));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games: showing the achievements");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("Play Games: showing leaderboard " + leaderboardId);
		}

		bool Report(string what, string id)
		{
			if (!user.authenticated || string.IsNullOrEmpty(id)) return false;
			Debug.Log("Play Games: reported " + what);
			return true;
		}

		class PlayGamesLocalUser : ILocalUser
		{
			public bool authenticated;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT"));
				callback(authenticated);
			}
		}
	}
}
