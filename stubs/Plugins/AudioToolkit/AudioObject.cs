// Stand-in for the ClockStone Audio Toolkit asset: AudioObject, the component on the GameObject of
// one playing sound or music track (made by AudioController). Destroying its GameObject stops it.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    internal string audioID;

    public float pitch { get; set; } = 1f;
}
