// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesPlatform: a sign-in service, so
// signing in answers "signed in" for a local test user, progress reports are accepted and printed, and the
// achievement list loads what was reported (highest progress kept, as the service does).
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform sInstance;

		private PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

		private Dictionary<string, PlayGamesAchievement> mAchievements = new Dictionary<string, PlayGamesAchievement>();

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
				callback(mAchievements.Values.Cast<IAchievement>().ToArray());
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log(string.Format("[PlayGames] report progress {0} = {1}", achievementID, progress));
			PlayGamesAchievement achievement;
			if (!mAchievements.TryGetValue(achievementID, out achievement))
				mAchievements[achievementID] = achievement = new PlayGamesAchievement { id = achievementID };
			achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
			achievement.lastReportedDate = DateTime.Now;
			if (callback != null)
				callback(true);
		}
	}
}
