// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesPlatform: a sign-in service, so
// signing in answers "signed in" for a local test user, the achievement list loads empty, and progress
// reports are accepted and printed.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform sInstance;

		private PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (sInstance == null)
					sInstance = new PlayGamesPlatform();
				return sInstance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			sInstance = new PlayGamesPlatform();
		}

		// Makes this platform the one behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return mLocalUser; }
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
				callback(new IAchievement[0]);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log(string.Format("[PlayGames] report progress {0} = {1}", achievementID, progress));
			if (callback != null)
				callback(true);
		}
	}
}
