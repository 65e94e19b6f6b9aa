// Stand-in for Unity's Screen (UnityEngine.dll): a portrait phone screen of 720x1280 pixels.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
