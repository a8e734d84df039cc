// Stand-in for Pixel Crushers' Quest Machine: QuestEntity, a component that marks a scene object as a quest
// entity (known by its name).
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestEntity : MonoBehaviour
	{
	}
}
