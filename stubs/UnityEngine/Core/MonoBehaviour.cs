// Stand-in for Unity's engine: MonoBehaviour. Its messages (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy, ...) are found by reflection and called by StandInPlayer.
// Coroutines and Invoke timers run in StandInPlayer.Frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken;
		[NonSerialized] internal bool m_onEnableCalled;
		[NonSerialized] internal bool m_started;

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			StandInPlayer.AddCoroutine(co);
			StandInPlayer.StepCoroutine(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this) routine.Stop();
		}

		// ---- Invoke ----

		public void Invoke(string methodName, float time)
		{
			StandInPlayer.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StandInPlayer.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName) { StandInPlayer.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return StandInPlayer.IsInvoking(this, methodName); }
	}
}
