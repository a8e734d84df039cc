// Stand-in for Pixel Crushers' Quest Machine: QuestMachineConfiguration, the scene component holding Quest Machine's
// settings. The game only looks it up with GetComponent.
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestMachineConfiguration : MonoBehaviour
	{
	}
}
