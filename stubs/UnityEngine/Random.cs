// Stand-in for Unity's Random (UnityEngine.dll): random numbers from one seeded System.Random, so runs can be repeated.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random(0);

		// Both ends included, as in Unity.
		public static float Range(float min, float max) { return min + (max - min) * (float)(s_Random.Next(0, 16777217) / 16777216.0); }

		// max excluded (min when both are equal), as in Unity.
		public static int Range(int min, int max)
		{
			if (max == min) return min;
			if (max < min) return s_Random.Next(max + 1, min + 1);
			return s_Random.Next(min, max);
		}
	}
}
