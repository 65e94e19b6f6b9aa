// Stand-in for Unity's Debug (UnityEngine.dll): the console is standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		internal static void Write(string line) { Console.Out.WriteLine(line); }

		public static void Log(object message) { Write(Text(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Write("Exception: " + exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace); }

		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }

		/// <summary>
		/// Draws nothing in this stub; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
