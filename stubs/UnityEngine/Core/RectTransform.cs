// Stand-in for Unity's engine: RectTransform, the Transform of a UI element.
// A GameObject gets one instead of its Transform by AddComponent<RectTransform>() (see GameObject.cs). Anchors and pivot stay at the centre (0.5, 0.5). anchoredPosition is the pivot's position relative
// to the anchor reference point in the parent's rect, as in Unity: localPosition.xy = reference + anchoredPosition.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		[NonSerialized] internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
		[NonSerialized] internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
		[NonSerialized] internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);
		[NonSerialized] internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

		public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

		Vector2 ParentSize()
		{
			RectTransform p = m_parent as RectTransform;
			if ((object)p == null) return Vector2.zero;
			Rect pr = p.rect;
			return new Vector2(pr.width, pr.height);
		}

		Vector2 AnchorReference()
		{
			RectTransform p = m_parent as RectTransform;
			if ((object)p == null) return Vector2.zero;
			Rect pr = p.rect;
			return new Vector2(
				pr.x + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
				pr.y + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 r = AnchorReference();
				return new Vector2(m_localPosition.x - r.x, m_localPosition.y - r.y);
			}
			set
			{
				Vector2 r = AnchorReference();
				m_localPosition = new Vector3(value.x + r.x, value.y + r.y, m_localPosition.z);
			}
		}

		public Rect rect
		{
			get
			{
				Vector2 ps = ParentSize();
				float w = ps.x * (m_anchorMax.x - m_anchorMin.x) + m_sizeDelta.x;
				float h = ps.y * (m_anchorMax.y - m_anchorMin.y) + m_sizeDelta.y;
				return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
			}
		}

		// Offset of the lower left corner from the lower left anchor.
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, new Vector2(1f - m_pivot.x, 1f - m_pivot.y));
			}
		}

		// Offset of the upper right corner from the upper right anchor.
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_sizeDelta, new Vector2(1f - m_pivot.x, 1f - m_pivot.y)); }
			set
			{
				Vector2 offset = value - offsetMax;
				m_sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, m_pivot);
			}
		}
	}
}
