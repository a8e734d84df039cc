// Stand-in for Unity's engine: LayerMask. The layer table agrees with the masks in the game's Global
// (COL_NOTHING 512 = layer 9, COL_MONSTERS 1024 = 10, COL_MAINPLAYER 2048 = 11, COL_WALL 4096 = 12,
// COL_GROUND 8192 = 13, COL_PETS 16384 = 14, COL_BARRIER_GATE 1 << 31 = 31); COL_ATTACKABLE_GAMEOBJECT has no
// mask there and takes the next free layer, 15. Layers 0-5 are Unity's built-in ones.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_layers = new string[32];

		static LayerMask()
		{
			s_layers[0] = "Default";
			s_layers[1] = "TransparentFX";
			s_layers[2] = "Ignore Raycast";
			s_layers[4] = "Water";
			s_layers[5] = "UI";
			s_layers[9] = "COL_NOTHING";
			s_layers[10] = "COL_MONSTERS";
			s_layers[11] = "COL_MAINPLAYER";
			s_layers[12] = "COL_WALL";
			s_layers[13] = "COL_GROUND";
			s_layers[14] = "COL_PETS";
			s_layers[15] = "COL_ATTACKABLE_GAMEOBJECT";
			s_layers[31] = "COL_BARRIER_GATE";
		}

		int m_Mask;

		public int value
		{
			get { return m_Mask; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		public static int NameToLayer(string layerName) { return Array.IndexOf(s_layers, layerName); }
	}
}
