// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesAchievement: an achievement's progress as the
// service last heard it.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesAchievement : IAchievement
	{
		public string id { get; set; }

		public double percentCompleted { get; set; }

		public bool completed
		{
			get { return percentCompleted >= 100.0; }
		}

		public DateTime lastReportedDate { get; set; }
	}
}
