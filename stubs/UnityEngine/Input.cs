// Stand-in for Unity's Input (UnityEngine.dll): the mouse and keys as set by the host's touch/drag/key commands; "Down"/"Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Input
	{
		internal static Vector3 s_MousePosition;
		static readonly bool[] s_Down = new bool[3];
		static readonly bool[] s_Up = new bool[3];
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_Down[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_Up[button]; }

		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		// Set by the host for the next frame: the primary pointer (mouse button 0).
		internal static void SetPointer(Vector2 position, TouchPhase phase, Vector2 delta)
		{
			s_MousePosition = new Vector3(position.x, position.y, 0f);
			s_Down[0] = phase == TouchPhase.Began;
			s_Up[0] = phase == TouchPhase.Ended;
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down) s_KeysDown.Add(key);
		}

		// After each frame: one-frame flags end.
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) { s_Down[i] = false; s_Up[i] = false; }
			s_KeysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			s_MousePosition = Vector3.zero;
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
