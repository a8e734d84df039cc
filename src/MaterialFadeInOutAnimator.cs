using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the material of its renderer in, holds it for inbetweenDuration seconds and fades it out
/// again, starting each time the object is enabled. Durations are read as the fade runs, so a value
/// set right after the object is created is used.
/// </summary>
public class MaterialFadeInOutAnimator : MonoBehaviour
{
	public float fadeInDur = 0.25f;
	public float inbetweenDuration = 1.0f;
	public float fadeOutDur = 0.25f;

	public float targetOpacity = 1.0f;

	private Material targetMaterial;

	void OnEnable()
	{
		// Reading material gives this renderer its own copy, so other objects sharing the material
		// do not fade with it.
		targetMaterial = GetComponent<Renderer>().material;

		// Hidden at once so nothing shows before the fade in.
		setMaterialOpacity(0.0f);

		StartCoroutine(animateMaterialOpacity());
	}

	IEnumerator animateMaterialOpacity()
	{
		//fade in
		float t = 0.0f;
		while (t < 1.0f)
		{
			t = Mathf.Min(t + Time.deltaTime / fadeInDur, 1.0f);
			setMaterialOpacity(t * targetOpacity);
			yield return null;
		}

		// Holds for inbetweenDuration seconds by scaling t to the 0 to 1 range.
		t = 0.0f;
		while (t < 1.0f)
		{
			t += Time.deltaTime / inbetweenDuration;
			yield return null;
		}

		// now fade out
		t = 1.0f;
		while (t > 0.0f)
		{
			t = Mathf.Max(t - Time.deltaTime / fadeOutDur, 0.0f);
			setMaterialOpacity(t * targetOpacity);
			yield return null;
		}
	}

	void setMaterialOpacity(float alpha)
	{
		Color col = targetMaterial.color;
		targetMaterial.color = new Color(col.r, col.g, col.b, alpha);
	}
}
