// Stand-in for Unity's engine: Renderer and its kinds, Material, Shader, Texture, RenderTexture, Sprite.
// Nothing is drawn; they hold the values set on them. As in Unity, reading Renderer.material(s) gives the
// renderer its own copies of its shared materials (once), and setting them sets what it shares.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1
	}
}

namespace UnityEngine
{
	public class Shader : Object
	{
		public Shader() { }

		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		// Every name finds one shader of that name (the same one each time).
		public static Shader Find(string name)
		{
			Shader s;
			// A name with no shader yet makes and keeps a new one, so this never gives null,
			// unlike Unity, which gives null for a shader it cannot find.
			if (!found.TryGetValue(name, out s)) { s = new Shader(); s.name = name; found[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float f; floats.TryGetValue(name, out f); return f; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }
	}

	public class Texture : Object
	{
		public Texture() { }
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum RenderTextureFormat
	{
		RGB565 = 4
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			// depth and format are dropped here; Unity's constructor keeps them as the texture's
			// depth and format.
			this.width = width; this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Sprite() { }
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public bool enabled { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					Material[] own = new Material[shared.Length];
					for (int i = 0; i < shared.Length; i++)
						if (shared[i] != null) { own[i] = new Material(shared[i]); own[i].name = shared[i].name + " (Instance)"; }
					shared = own;
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set
			{
				Material[] m = shared.Length == 0 ? new Material[1] : (Material[])shared.Clone();
				m[0] = value;
				shared = m;
				instanced = true;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
