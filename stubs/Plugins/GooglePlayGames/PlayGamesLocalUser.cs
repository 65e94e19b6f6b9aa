// Stand-in for the Google Play Games plug-in's GooglePlayGames.PlayGamesLocalUser: the signed-in player,
// here always a local test user that signs in at once.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		private bool mAuthenticated;

		public string userName
		{
			get { return "Local Test User"; }
		}

		public string id
		{
			get { return "local_test_user"; }
		}

		public bool authenticated
		{
			get { return mAuthenticated; }
		}

		public void Authenticate(Action<bool> callback)
		{
			mAuthenticated = true;
			Debug.Log("[PlayGames] signed in as " + userName);
			if (callback != null)
				callback(true);
		}
	}
}
