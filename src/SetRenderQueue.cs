/*
 * On Awake, copies the queue values in m_queues, matched by index, to the materials of the first
 * renderer found on this object or its children. It stops at whichever array is shorter.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	
	[SerializeField]
	protected int[] m_queues = new int[]{3000};
	
	void Awake () {
		var renderer = gameObject.GetComponentInChildren<Renderer> ();
		if (renderer) {
			var materials = renderer.materials;
			for (int i = 0; i < materials.Length && i < m_queues.Length; i++) {
				materials[i].renderQueue = m_queues[i];
			}
		}
	}
}
