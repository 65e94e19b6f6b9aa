// Stand-in for Unity's Time (UnityEngine.dll): simulated time; each frame lasts 1/30 s (times timeScale), so runs repeat exactly.
namespace UnityEngine
{
	public class Time
	{
		internal const float FrameSeconds = 1f / 30f;

		internal static float s_Time;
		internal static float s_Unscaled;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return FrameSeconds * s_TimeScale; } }
		/// <summary>
		/// This advances by FrameSeconds for each simulated frame, whatever timeScale is. Unity's
		/// realtimeSinceStartup follows the real clock instead.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			s_Time += deltaTime;
			s_Unscaled += FrameSeconds;
			s_FrameCount++;
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_Unscaled = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
