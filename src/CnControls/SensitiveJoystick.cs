/*
 * Joystick that reshapes each axis value through SensitivityCurve after the base drag has set it,
 * keeping the sign.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class SensitiveJoystick : SimpleJoystick
    {
        /// <summary>
        /// The default keys (0,0) and (1,1) with slope 1 give an identity mapping.
        /// </summary>
        public AnimationCurve SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            float x = HorizintalAxis.Value;
            float y = VerticalAxis.Value;
            // For x = -0.5 the sign is -1, so the curve is evaluated at 0.5 and the result is
            // negated.
            float sigtX = Mathf.Sign(x);
            float sigtY = Mathf.Sign(y);

            HorizintalAxis.Value = sigtX*SensitivityCurve.Evaluate(sigtX*x);
            VerticalAxis.Value = sigtY*SensitivityCurve.Evaluate(sigtY*y);
        }
    }
}
