/*
 * Turns pointer presses and releases into presses and releases on a set of directional axes. A
 * press goes to every axis whose rectangle contains the screen point. A release goes to all axes,
 * with no hit test.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public DpadAxis[] DpadAxis;

        public Camera CurrentEventCamera { get; set; }

        private void Awake()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // If the event carries no press camera, the camera kept from earlier events or set by
            // DpadInputHelper is used.
            CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
            // Overlapping axes can all be pressed by one pointer.
            foreach (var dpadAxis in DpadAxis)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(dpadAxis.RectTransform, eventData.position,
                    CurrentEventCamera))
                {
                    dpadAxis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Every axis gets the release with the pointer id, so a finger that slid off an axis
            // still reaches it.
            foreach (var dpadAxis in DpadAxis)
                dpadAxis.TryRelease(eventData.pointerId);
        }
    }
}
