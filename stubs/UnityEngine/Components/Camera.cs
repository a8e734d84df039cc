// Stand-in for Unity's engine: Camera. Nothing is rendered. Camera.main is the first enabled, active camera
// tagged "MainCamera". WorldToScreenPoint projects in perspective with the camera's transform, field of view
// and its viewport rect of the fixed Screen, as Unity does.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; } = 60f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float targetW = targetTexture != null ? targetTexture.width : Screen.width;
			float targetH = targetTexture != null ? targetTexture.height : Screen.height;
			float px = rect.x * targetW, py = rect.y * targetH;
			float pw = rect.width * targetW, ph = rect.height * targetH;
			float aspect = pw / ph;

			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float nx = local.x / (local.z * tanHalf * aspect);
			float ny = local.y / (local.z * tanHalf);
			return new Vector3(px + (nx + 1f) * 0.5f * pw, py + (ny + 1f) * 0.5f * ph, local.z);
		}
	}
}
