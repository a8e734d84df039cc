// Stand-in for Unity's engine: UnityEngine.UI controls (Selectable, Button, Slider, InputField, Dropdown).
// They hold their values; a value setter fires onValueChanged when the value changes, as Unity does.
// Nothing dispatches pointer events: the host or a test calls the handlers (OnPointerClick...).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color pressedColor { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock c = new ColorBlock();
				c.normalColor = new Color(1f, 1f, 1f, 1f);
				c.pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f);
				return c;
			}
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; } = ColorBlock.defaultColorBlock;

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// As in Unity: a click on an active, enabled, interactable button invokes onClick.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || !interactable) return;
			onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float m_Value;
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		// Clamped to [minValue, maxValue]; a change fires onValueChanged.
		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class Dropdown : Selectable
	{
		public class DropdownEvent : UnityEvent<int> { }

		int m_Value;
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		// A change fires onValueChanged.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
