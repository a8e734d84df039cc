/*
 * Base class for the touch and mouse input helpers; on Awake it creates one reusable
 * PointerEventData and takes the world camera of the nearest Canvas at or above this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class BaseInputHelper : MonoBehaviour
    {
        protected PointerEventData PointerEventDataCache;
        protected Camera UiRootCamera;
        /// <summary>
        /// -1 means no pointer is being tracked; subclasses store a finger id here while one is
        /// held.
        /// </summary>
        protected int LastFingerId = -1;

        protected virtual void Awake()
        {
            PointerEventDataCache = new PointerEventData(FindObjectOfType<EventSystem>());
            UiRootCamera = GetComponentInParent<Canvas>().worldCamera;
        }
    }
}
