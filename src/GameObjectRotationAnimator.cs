using UnityEngine;

/// <summary>
/// Spins its object for as long as it is enabled: one turn of rotationAngles, 360 degrees about
/// the local Y axis by default, every duration seconds.
/// </summary>
public class GameObjectRotationAnimator : MonoBehaviour
{
	public float duration = 1.0f;
	public Vector3 rotationAngles = new Vector3(0f, 360f, 0f);

	void Update()
	{
		Vector3 frameAngles = rotationAngles * (Time.deltaTime / duration);
		transform.Rotate(frameAngles.x, frameAngles.y, frameAngles.z);
	}
}
