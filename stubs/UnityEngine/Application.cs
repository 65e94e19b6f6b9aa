// Stand-in for Unity's Application (UnityEngine.dll): paths (persistentDataPath = $BUMPER_DATA or ./PlayerData), platform facts of an Android phone in Japanese, Quit stops the host loop.
using System;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("BUMPER_DATA");
				p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "PlayerData" : p);
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static bool runInBackground { get; set; }

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
		public static void Quit() { Host.s_Quit = true; }
	}
}
