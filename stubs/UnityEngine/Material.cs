// Stand-in for the Unity engine's Material: colour, textures and render queue, kept as data.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps only a colour, a render queue and textures by property name, with no shader, unlike
	/// Unity's Material.
	/// </summary>
	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color color { get; set; }
		public int renderQueue { get; set; }

		internal Material()
		{
			color = new Color(1f, 1f, 1f, 1f);
			renderQueue = 2000;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			renderQueue = source.renderQueue;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			textures.TryGetValue(propertyName, out t);
			return t;
		}
	}
}
