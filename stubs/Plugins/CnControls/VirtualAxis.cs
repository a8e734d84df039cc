// Stand-in for the CN Controls asset: a named virtual axis that an on-screen control drives.
using UnityEngine;

namespace CnControls
{
    public class VirtualAxis
    {
        internal string Name;
        public float Value { get; set; }

        // The control that drives this axis; a destroyed owner's axis is no longer read.
        internal readonly Component Owner;

        internal VirtualAxis(string name, Component owner)
        {
            Name = name;
            Owner = owner;
        }
    }
}
