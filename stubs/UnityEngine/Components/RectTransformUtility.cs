// Stand-in for Unity's engine: RectTransformUtility. The rectangle's corners are taken to world space by its
// transform and, when a camera is given, to the screen by that camera; with no camera (an overlay canvas)
// world space is screen space, as in Unity.
using System;

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Rect r = rect.rect;
			Vector3 a = rect.TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			Vector3 b = rect.TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			if (cam != null) { a = cam.WorldToScreenPoint(a); b = cam.WorldToScreenPoint(b); }
			return screenPoint.x >= Mathf.Min(a.x, b.x) && screenPoint.x <= Mathf.Max(a.x, b.x)
				&& screenPoint.y >= Mathf.Min(a.y, b.y) && screenPoint.y <= Mathf.Max(a.y, b.y);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return RectangleContainsScreenPoint(rect, screenPoint, null);
		}
	}
}
