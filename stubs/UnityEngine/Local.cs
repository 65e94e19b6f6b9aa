// Stand-in for Unity's SocialPlatforms.Local (UnityEngine.dll): the platform Social uses until another is activated;
// its user signs in at once and reported achievements are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public string userName { get { return "Local"; } }
			public string id { get { return "0"; } }
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
			public DateTime lastReportedDate { get; set; }
		}

		readonly LocalUser m_LocalUser = new LocalUser();
		readonly List<Achievement> m_Achievements = new List<Achievement>();

		public ILocalUser localUser { get { return m_LocalUser; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!m_LocalUser.authenticated)
			{
				if (callback != null) callback(false);
				return;
			}
			// This stub accepts any achievement ID and keeps it, while Unity's Local platform
			// accepts only the IDs of its own built-in achievement descriptions and otherwise logs
			// an error and answers false.
			Achievement a = m_Achievements.Find(x => x.id == achievementID);
			if (a == null)
			{
				a = new Achievement { id = achievementID };
				m_Achievements.Add(a);
			}
			a.percentCompleted = progress;
			a.lastReportedDate = DateTime.Now;
			if (callback != null) callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null) callback(m_Achievements.ToArray());
		}
	}
}
