// Stand-in for the CN Controls asset: DpadAxis, one button of a d-pad; while a pointer holds it, its
// virtual axis reads AxisMultiplier (e.g. -1 for left, 1 for right), otherwise 0.
using UnityEngine;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        private VirtualAxis _axis;
        private int _pointerId = -1;

        protected virtual void Awake()
        {
            _axis = new VirtualAxis(AxisName, this);
        }

        protected virtual void OnEnable()
        {
            CnInputManager.RegisterVirtualAxis(_axis);
        }

        protected virtual void OnDisable()
        {
            _axis.Value = 0f;
            _pointerId = -1;
            CnInputManager.UnregisterVirtualAxis(_axis);
        }

        public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
        {
            _axis.Name = AxisName;
            _axis.Value = AxisMultiplier;
            _pointerId = pointerId;
        }

        public void TryRelease(int pointerId)
        {
            if (_pointerId == pointerId)
            {
                _axis.Value = 0f;
                _pointerId = -1;
            }
        }
    }
}
