// Stand-in for the CN Controls asset: SimpleJoystick, an on-screen stick whose drag offset from its
// own position gives the "Horizontal" and "Vertical" virtual axes (-1..1).
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler
    {
        /// <summary>Drag distance in screen pixels that gives a full axis.</summary>
        public float MovementRange = 50f;

        public VirtualAxis HorizintalAxis;
        public VirtualAxis VerticalAxis;

        private bool _enableJoystick = true;

        /// <summary>While false, drags are ignored and both axes stay at 0.</summary>
        public bool enableJoystick
        {
            get { return _enableJoystick; }
            set
            {
                _enableJoystick = value;
                if (!value)
                {
                    ResetAxes();
                }
            }
        }

        protected virtual void Awake()
        {
            // Each joystick (and each copy made by Instantiate) drives its own axes.
            HorizintalAxis = new VirtualAxis("Horizontal", this);
            VerticalAxis = new VirtualAxis("Vertical", this);
        }

        protected virtual void OnEnable()
        {
            CnInputManager.RegisterVirtualAxis(HorizintalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        protected virtual void OnDisable()
        {
            ResetAxes();
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!enableJoystick)
            {
                return;
            }
            Vector3 center = transform.position;
            float dx = eventData.position.x - center.x;
            float dy = eventData.position.y - center.y;
            float length = Mathf.Sqrt(dx * dx + dy * dy);
            if (length > MovementRange)
            {
                dx = dx * MovementRange / length;
                dy = dy * MovementRange / length;
            }
            HorizintalAxis.Value = dx / MovementRange;
            VerticalAxis.Value = dy / MovementRange;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            ResetAxes();
        }

        /// <summary>Hides or shows the stick's graphics, which are the joystick's children.</summary>
        public void Hide(bool isHidden)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(!isHidden);
            }
        }

        private void ResetAxes()
        {
            if (HorizintalAxis != null) HorizintalAxis.Value = 0f;
            if (VerticalAxis != null) VerticalAxis.Value = 0f;
        }
    }
}
