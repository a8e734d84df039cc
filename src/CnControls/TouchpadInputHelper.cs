/*
 * Feeds touch and mouse input to the Touchpad on the same object, tracking one pointer at a time
 * in LastFingerId. A press counts only inside the touchpad's rectangle and only while no pointer
 * is tracked. Moves and releases count only for the tracked pointer, wherever they happen. At most
 * one touch event is forwarded per frame, and the mouse is checked only when no touch event was
 * forwarded.
 */
using UnityEngine;

namespace CnControls
{
    public class TouchpadInputHelper : BaseInputHelper
    {
        private Touchpad _linkedTouchpad;
        /// <summary>
        /// Used only for the hit test on press.
        /// </summary>
        private RectTransform _touchpadTouchRect;

        protected override void Awake()
        {
            base.Awake();
            _linkedTouchpad = GetComponent<Touchpad>();
            _linkedTouchpad.CurrentEventCamera = UiRootCamera;
            _touchpadTouchRect = _linkedTouchpad.GetComponent<RectTransform>();
        }

        // For Touch-Input
        public void Update()
        {
            // API 버전에 따라 지원 터치 수가 다를 수 있으므로, 모두 루프를 돌면서 같은 값이 있는지 확인하다.
            for (int i = 0; i < CnInputManager.TouchCount; i++)
            {
                var t = CnInputManager.GetTouch(i);
                PointerEventDataCache.position = t.position;
                PointerEventDataCache.delta = t.deltaPosition;

                // A new touch is taken only when no pointer is tracked, so a second finger on the
                // pad is ignored.
                if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, t.position, UiRootCamera)
                    &&
                    t.phase == TouchPhase.Began && LastFingerId == -1)
                {
                    _linkedTouchpad.OnPointerDown(PointerEventDataCache);
                    // LastFingerId is set after OnPointerDown, so ends and moves of this finger
                    // are forwarded from the next frame on.
                    LastFingerId = t.fingerId;
                    return;
                }
                // Ended needs no hit test, so lifting the tracked finger outside the pad still
                // releases it.
                if (t.phase == TouchPhase.Ended && t.fingerId == LastFingerId)
                {
                    _linkedTouchpad.OnPointerUp(PointerEventDataCache);
                    LastFingerId = -1;
                    return;
                }
                // Touch moves use deltaPosition as given, while the mouse delta below is scaled.
                if (t.phase == TouchPhase.Moved && t.fingerId == LastFingerId)
                {
                    _linkedTouchpad.OnDrag(PointerEventDataCache);
                    return;
                }
            }
            PointerEventDataCache.position = Input.mousePosition;
            PointerEventDataCache.delta =
                new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            // Mouse X and Mouse Y are input axes, not pixels; they are multiplied by 10 here, so
            // an axis reading of 0.3 becomes a delta of 3.
            PointerEventDataCache.delta *= 10;
            if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, PointerEventDataCache.position, UiRootCamera) &&
                Input.GetMouseButtonDown(0))
            {
                _linkedTouchpad.OnPointerDown(PointerEventDataCache);
                // 255 stands for the mouse in LastFingerId, so it blocks new touches until the
                // button is released.
                LastFingerId = 255;
                return;
            }
            if (Input.GetMouseButtonUp(0) && LastFingerId == 255)
            {
                _linkedTouchpad.OnPointerUp(PointerEventDataCache);
                LastFingerId = -1;
                return;
            }
            if (Input.GetMouseButton(0) && LastFingerId == 255)
            {
                // A drag is sent only when the mouse actually moved this frame; a held, still
                // button sends nothing.
                if (PointerEventDataCache.delta.sqrMagnitude > 0.000000001f)
                {
                    _linkedTouchpad.OnDrag(PointerEventDataCache);
                }
            }
        }
    }
}
