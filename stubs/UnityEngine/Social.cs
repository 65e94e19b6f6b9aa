// Stand-in for Unity's Social (UnityEngine.dll): forwards to the active social platform (Local until a plug-in activates its own).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_Active;

		public static ISocialPlatform Active
		{
			get { return s_Active ?? (s_Active = new Local()); }
			set { s_Active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
	}
}
