// Stand-in for the Unity engine's Input, KeyCode, Touch and TouchPhase: the host sets the mouse and keys between frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public sealed class Input
	{
		internal static Vector3 mouse;
		internal static float lastMouseX;
		internal static bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		internal static List<KeyCode> keysDown = new List<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return buttons[button]; }

		// Pressed (released) since the last frame.
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !buttonsBefore[button]; }

		public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsBefore[button]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// "Mouse X": the pointer's x movement this frame, times 0.1.
		public static float GetAxisRaw(string axisName)
		{
			return axisName == "Mouse X" ? (mouse.x - lastMouseX) * 0.1f : 0f;
		}

		// No touch screen on the desktop.
		public static Touch[] touches { get { return new Touch[0]; } }

		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			buttons.CopyTo(buttonsBefore, 0);
			keysDown.Clear();
			lastMouseX = mouse.x;
		}
	}
}
