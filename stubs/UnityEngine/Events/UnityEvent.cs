// Stand-in for Unity's engine: UnityEngine.Events. A UnityEvent calls its listeners in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Instantiate copies the listeners; one whose target is inside the copied hierarchy is bound to the
		// copy's counterpart, like the inspector's persistent listeners.
		internal List<Delegate> m_Calls = new List<Delegate>();

		internal void Add(Delegate call) { m_Calls.Add(call); }

		internal void Remove(Delegate call)
		{
			int i = m_Calls.LastIndexOf(call);
			if (i >= 0) m_Calls.RemoveAt(i);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke()
		{
			foreach (Delegate d in m_Calls.ToArray()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
