using UnityEngine;

/// <summary>
/// Scales its object from startScale to endScale over duration seconds each time it is enabled,
/// so switching it off and on replays the pop. When repeating, the scale goes back and forth
/// between the two for as long as it stays enabled.
/// </summary>
public class GameObjectScaleAnimator : MonoBehaviour
{
	public float duration = 0.25f;
	public Vector3 startScale = new Vector3(1.5f, 1.5f, 1.5f);
	public Vector3 endScale = Vector3.one;
	public bool repeating = false;

	private float t;

	void OnEnable()
	{
		t = 0.0f;
		transform.localScale = startScale;
	}

	/// <summary>
	/// A single run stops touching the scale once it has reached endScale.
	/// </summary>
	void Update()
	{
		if (!repeating && t >= 1.0f) {
			return;
		}

		t += Time.deltaTime / duration;

		float lerpRate;
		if (repeating) {
			// t runs on without end; every 2 units it goes out to endScale and back.
			float phase = t % 2.0f;
			lerpRate = phase <= 1.0f ? phase : 2.0f - phase;
		}
		else {
			lerpRate = Mathf.Min(t, 1.0f);
		}

		transform.localScale = Vector3.Lerp(startScale, endScale, lerpRate);
	}
}
