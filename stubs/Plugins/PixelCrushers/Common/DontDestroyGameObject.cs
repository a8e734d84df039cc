// Stand-in for Pixel Crushers' common library: DontDestroyGameObject, a component that keeps its GameObject
// through scene loads (DontDestroyOnLoad in Awake).
using UnityEngine;

namespace PixelCrushers
{
	public class DontDestroyGameObject : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
