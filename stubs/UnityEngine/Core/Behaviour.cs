// Stand-in for Unity's engine: Behaviour, a component that can be enabled and disabled.
// For a MonoBehaviour, turning `enabled` on or off calls OnEnable / OnDisable (when its GameObject is active).
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null && !m_destroyed) StandInPlayer.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && m_gameObject.activeInHierarchy; } }
	}
}
