// Stand-in for the CN Controls asset: Touchpad, a screen area whose drag delta drives two virtual
// axes (each clamped to -1..1) while a pointer is held; releasing sets them back to 0.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    /// <summary>
    /// Awake builds the two axes from the names set at that point, and they are registered with
    /// CnInputManager only while the component is enabled. OnDrag copies the current names onto
    /// them, so a rename takes effect on the next drag. CurrentEventCamera is recorded on press and
    /// never read here.
    /// </summary>
    public class Touchpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        public Camera CurrentEventCamera { get; set; }

        private VirtualAxis _horizontalAxis;
        private VirtualAxis _verticalAxis;

        protected virtual void Awake()
        {
            _horizontalAxis = new VirtualAxis(HorizontalAxisName, this);
            _verticalAxis = new VirtualAxis(VerticalAxisName, this);
        }

        protected virtual void OnEnable()
        {
            CnInputManager.RegisterVirtualAxis(_horizontalAxis);
            CnInputManager.RegisterVirtualAxis(_verticalAxis);
        }

        protected virtual void OnDisable()
        {
            _horizontalAxis.Value = 0f;
            _verticalAxis.Value = 0f;
            CnInputManager.UnregisterVirtualAxis(_horizontalAxis);
            CnInputManager.UnregisterVirtualAxis(_verticalAxis);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pressEventCamera != null)
            {
                CurrentEventCamera = eventData.pressEventCamera;
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            _horizontalAxis.Name = HorizontalAxisName;
            _verticalAxis.Name = VerticalAxisName;
            _horizontalAxis.Value = Mathf.Clamp(eventData.delta.x, -1f, 1f);
            _verticalAxis.Value = Mathf.Clamp(eventData.delta.y, -1f, 1f);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            _horizontalAxis.Value = 0f;
            _verticalAxis.Value = 0f;
        }
    }
}
