// Stand-in for the ClockStone Audio Toolkit asset: PlayAudio, the component that plays a sound from a
// prefab. The game only switches it off (enabled = false), so it holds nothing more.
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
}
