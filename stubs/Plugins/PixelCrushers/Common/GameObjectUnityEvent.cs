// Stand-in for Pixel Crushers' common library: GameObjectUnityEvent, a serializable UnityEvent with a GameObject argument.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers
{
	[Serializable]
	public class GameObjectUnityEvent : UnityEvent<GameObject>
	{
	}
}
