// Stand-in for the CN Controls asset: CnInputManager, which answers axis queries from the virtual
// axes of the enabled on-screen controls and hands on the engine's touches.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        private static readonly List<VirtualAxis> Axes = new List<VirtualAxis>();

        public static int TouchCount
        {
            get { return Input.touchCount; }
        }

        public static Touch GetTouch(int touchIndex)
        {
            return Input.GetTouch(touchIndex);
        }

        /// <summary>
        /// The value of the first registered axis of that name that is not at rest; when every
        /// control of that name is at rest (or there is none), the engine's own Input axis.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            foreach (VirtualAxis axis in Axes)
            {
                if (axis.Name == axisName && axis.Value != 0f && axis.Owner != null)
                {
                    return axis.Value;
                }
            }
            return Input.GetAxis(axisName);
        }

        internal static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (!Axes.Contains(axis))
            {
                Axes.Add(axis);
            }
        }

        internal static void UnregisterVirtualAxis(VirtualAxis axis)
        {
            Axes.Remove(axis);
        }
    }
}
