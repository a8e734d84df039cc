using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ScrollRect that tells whether the user is dragging it, so items can ignore the press that ends
/// a drag, and that can be locked in place.
/// </summary>
public class CustomScrollRect : ScrollRect
{
	public bool allowScrolling = true;

	public bool isDragging { get; private set; }

	/// <summary>
	/// While scrolling is not allowed, drags are ignored and the content stays where it is.
	/// </summary>
	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (!allowScrolling)
		{
			return;
		}

		isDragging = true;
		base.OnBeginDrag(eventData);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		if (!allowScrolling)
		{
			return;
		}

		base.OnDrag(eventData);
	}

	/// <summary>
	/// Unity sends the click of the release before the end of the drag, so that click still sees
	/// isDragging set.
	/// </summary>
	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		isDragging = false;
	}

	/// <summary>
	/// Stops any movement and goes back to the start of the list: left and top.
	/// </summary>
	public void resetScrollerPosition()
	{
		velocity = Vector2.zero;
		normalizedPosition = new Vector2(0f, 1f);
	}
}
