// Stand-in for the ex2D sprite component: which atlas element the object shows, and its tint colour.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index;
	Color tint = Color.white;

	/// <summary>The tint; also set on the renderer's material colour when the object has a renderer.</summary>
	public Color color
	{
		get { return tint; }
		set
		{
			tint = value;
			if (renderer != null)
				renderer.material.color = value;
		}
	}

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		this.atlas = atlas;
		this.index = index;
	}

	public exAtlas.Element GetCurrentElement()
	{
		return atlas.elements[index];
	}
}
