using UnityEngine;

/// <summary>
/// Moves and scales its object from startPosition and startScale to the local position and scale
/// it has when it starts, over duration seconds. A warning marker, for example, is placed and sized
/// right after it is created and grows into that size from startScale. Values changed while it
/// runs, including the start values, are used from the next frame on.
/// </summary>
public class GameObjectTransformAnimator : MonoBehaviour
{
	public float duration = 1.0f;

	public bool animatePosition = false;
	public Vector3 startPosition;

	public bool animateScale = true;
	public Vector3 startScale = Vector3.zero;

	public bool repeating = false;
	public bool removeWhenFinished = true;

	private Vector3 endPosition;
	private Vector3 endScale;
	private float t;
	private bool finished = false;

	/// <summary>
	/// Runs after the creator has placed and sized the object, so those are the end values.
	/// </summary>
	void Start()
	{
		endPosition = transform.localPosition;
		endScale = transform.localScale;
		t = 0.0f;

		applyAnimationValues(t);
	}

	void Update()
	{
		if (finished) {
			return;
		}

		t += Time.deltaTime / duration;

		if (t >= 1.0f) {
			if (repeating) {
				// Starts over from the start values.
				t = t % 1.0f;
			}
			else {
				t = 1.0f;
				finished = true;
			}
		}

		applyAnimationValues(t);

		if (finished && removeWhenFinished) {
			// Removes the whole object, not just this component.
			Destroy(this.gameObject);
		}
	}

	void applyAnimationValues(float lerpRate)
	{
		if (animatePosition) {
			transform.localPosition = Vector3.Lerp(startPosition, endPosition, lerpRate);
		}

		if (animateScale) {
			transform.localScale = Vector3.Lerp(startScale, endScale, lerpRate);
		}
	}
}
