// Stand-in for Unity's engine: UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage).
// They hold the values set on them; nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		Material m_Material;

		public virtual Color color { get; set; } = Color.white;

		// Unity's default UI material when none is set.
		public virtual Material material
		{
			get
			{
				if (m_Material != null) return m_Material;
				if (s_DefaultMaterial == null) { s_DefaultMaterial = new Material(); s_DefaultMaterial.name = "Default UI Material"; }
				return s_DefaultMaterial;
			}
			set { m_Material = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}
}
