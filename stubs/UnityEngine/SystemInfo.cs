// Stand-in for Unity's SystemInfo (UnityEngine.dll): a device whose unique id is made once and kept under persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device_id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
		public static string deviceModel { get { return "StandIn Phone"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }
		public static int systemMemorySize { get { return 4096; } }
	}
}
