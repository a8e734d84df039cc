using UnityEngine;

/// <summary>
/// Destroys its GameObject time seconds after it starts. It is DestorySelf under the name the
/// effects use, with time standing for destoryTime.
/// </summary>
public class DestroyWithTimer : DestorySelf
{
	public float time {
		get {
			return destoryTime;
		}
		set {
			destoryTime = value;
		}
	}
}
