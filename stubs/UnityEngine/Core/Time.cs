// Stand-in for Unity's engine: Time. The clock is the simulated one advanced by StandInPlayer.Frame
// (realtimeSinceStartup too, so that runs are repeatable).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time;
		internal static double s_unscaledTime;
		internal static float s_deltaTime;
		internal static float s_unscaledDeltaTime;
		internal static int s_frameCount;
		internal static float s_timeScale = 1f;
		internal static float s_fixedDeltaTime = 0.02f;
		internal static bool s_inFixedStep;

		// Inside FixedUpdate, deltaTime is the fixed step, as in Unity.
		public static float deltaTime { get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static float time { get { return (float)s_time; } }
		public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
		public static int frameCount { get { return s_frameCount; } }

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value; }
		}

		internal static void Advance(float dt)
		{
			s_frameCount++;
			s_unscaledDeltaTime = dt;
			s_deltaTime = dt * s_timeScale;
			s_time += s_deltaTime;
			s_unscaledTime += dt;
		}

		internal static void ResetTime()
		{
			s_time = 0;
			s_unscaledTime = 0;
			s_deltaTime = 0f;
			s_unscaledDeltaTime = 0f;
			s_frameCount = 0;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
			s_inFixedStep = false;
		}
	}
}
