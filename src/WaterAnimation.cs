using UnityEngine;

public class WaterAnimation : MonoBehaviour
{
	Material material;
	[SerializeField] float speed = 1.0f;

	void Start()
	{
		// Cached once in Start so Update can reuse it without looking up the Renderer every frame.
		material = gameObject.GetComponent<Renderer>().material;
	}

	void Update()
	{
		Vector2 offset = material.mainTextureOffset;
		// Scaling by deltaTime makes the scroll frame-rate independent, e.g. speed 1 moves one UV
		// unit per second.
		offset.y += speed * Time.deltaTime;
		material.mainTextureOffset = offset;
	}
}
