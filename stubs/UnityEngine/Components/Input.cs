// Stand-in for Unity's engine: Input, Touch, TouchPhase. Nothing is pressed or touched: the mouse stays at
// (0, 0, 0), there are no touches, the axes read 0 and the mouse buttons are never pressed.
using System;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3
	}

	public struct Touch
	{
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		static readonly Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName) { return 0f; }

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}
}
