// Stand-in for Unity's engine: Input, Touch, TouchPhase. Nothing is pressed or touched by default; the host
// (or a test) may set the mouse position, the touches and the axes. The mouse buttons are never pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		// Host-set: the touches of the current frame.
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		// Host-only (Unity has no setter): sets the value GetAxis returns.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		// For StandInPlayer.Reset: back to nothing pressed or touched.
		internal static void Reset()
		{
			axes.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}
}
