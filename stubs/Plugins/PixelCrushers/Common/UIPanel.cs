// Stand-in for Pixel Crushers' common library: UIPanel, a UI panel that is opened and closed.
using UnityEngine;

namespace PixelCrushers
{
	public class UIPanel : MonoBehaviour
	{
		private bool m_isOpen;

		public bool isOpen
		{
			get { return m_isOpen; }
		}

		public void Open()
		{
			m_isOpen = true;
			gameObject.SetActive(true);
		}

		public void Close()
		{
			m_isOpen = false;
			gameObject.SetActive(false);
		}
	}
}
