/*
 * Feeds touch and mouse input to the Dpad on the same object each frame, reusing one
 * PointerEventData. Touches are scanned first. The first touch that began or ended this frame is
 * forwarded, and the method returns. Only when no such touch is found does the left mouse button
 * get checked.
 */
using UnityEngine;

namespace CnControls
{
    public class DpadInputHelper: BaseInputHelper
    {
        private Dpad _linkedDpad;

        protected override void Awake()
        {
            base.Awake();
            _linkedDpad = GetComponent<Dpad>();
            // The Dpad gets the canvas camera so its hit tests work for these events, which are
            // not raised by the event system.
            _linkedDpad.CurrentEventCamera = UiRootCamera;
        }

        // For Touch-Input
        void Update() {
            // API 버전에 따라 지원 터치 수가 다를 수 있으므로, 모두 루프를 돌면서 같은 값이 있는지 확인하다.
            for (int i = 0; i < CnInputManager.TouchCount; i++)
            {
                // Moved and stationary touches are passed over; the Dpad acts only on down and up.
                var t = CnInputManager.GetTouch(i);
                PointerEventDataCache.position = t.position;
                PointerEventDataCache.pointerId = t.fingerId;

                if (t.phase == TouchPhase.Began)
                {
                    _linkedDpad.OnPointerDown(PointerEventDataCache);
                    // Returning here forwards at most one touch event per frame; other touches
                    // that began this frame wait.
                    return;
                }
                if (t.phase == TouchPhase.Ended)
                {
                    _linkedDpad.OnPointerUp(PointerEventDataCache);
                    return;
                }
            }
            PointerEventDataCache.position = Input.mousePosition;
            // 255 is the id used for the mouse, so its release matches its press.
            PointerEventDataCache.pointerId = 255;
            if (Input.GetMouseButtonDown(0))
            {
                _linkedDpad.OnPointerDown(PointerEventDataCache);
                return;
            }
            if (Input.GetMouseButtonUp(0))
            {
                _linkedDpad.OnPointerUp(PointerEventDataCache);
                return;
            }
        }
    }
}
