// Stand-in for the Unity engine's input, with setters for the host: held keys (a key pressed
// reads GetKeyDown for one frame), a mouse click for one frame, and the touches on the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		RightArrow,
		LeftArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static bool s_MouseDown;
		static Vector3 s_MousePosition;
		static Touch[] s_Touches = new Touch[0];

		internal static void Reset()
		{
			s_Held.Clear();
			s_Down.Clear();
			s_MouseDown = false;
			s_MousePosition = Vector3.zero;
			s_Touches = new Touch[0];
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_MouseDown = false;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held && s_Held.Add(key))
				s_Down.Add(key);
			else if (!held)
				s_Held.Remove(key);
		}

		/// <summary>
		/// Button 0 goes down at a screen pixel for the next frame.
		/// </summary>
		public static void Click(Vector3 position)
		{
			s_MousePosition = position;
			s_MouseDown = true;
		}

		public static void SetTouches(params Touch[] touches)
		{
			s_Touches = touches;
		}

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}
}
