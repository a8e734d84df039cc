// Stand-in for Unity's engine: Canvas and RenderMode (UnityEngine), Mask (UnityEngine.UI).
// They hold the values set on them; nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; }
		public Camera worldCamera { get; }
	}
}

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
	}
}
