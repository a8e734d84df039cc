// Stand-in for Unity's engine: UnityEngine.UI.ScrollRect. It holds its content and positions; nothing
// scrolls by itself. The drag handlers are virtual so that a game subclass can override them; the host or a
// test calls them.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IDragHandler
	{
		public RectTransform content { get; set; }
		public Vector2 velocity { get; set; }
		public Vector2 normalizedPosition { get; set; }

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
