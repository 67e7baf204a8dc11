// Stand-in for the ex2D sprite atlas asset: the named elements (sprite frames) of one atlas texture, filled by the host.
using UnityEngine;

public class exAtlas
{
	public class Element
	{
		public string name;
		public int originalWidth;
		public int originalHeight;
		// The part of the original picture kept after trimming its empty border.
		public Rect trimRect;
	}

	public Element[] elements = new Element[0];

	/// <summary>The index of the element with this name, or -1 when the atlas has none.</summary>
	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Length; i++)
			if (elements[i].name == name)
				return i;
		return -1;
	}
}
