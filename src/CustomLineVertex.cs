/*
 * SavedStroke keeps only the name of the GameObject it is built from and returns it from GetData.
 * CustomLineVertex holds a position, a color (white by default) and a width (4 by default).
 */
using UnityEngine;

public class SavedStroke
{
	private string data = string.Empty;

	public SavedStroke (GameObject g)
	{
		data = g.name;
	}
	private void PareseStroke ()
	{
		
	}
	public string GetData ()
	{
		return data;
	}
}
public class CustomLineVertex
{
	public Vector3 position = Vector3.zero;
	public Color color = Color.white;
	public float width = 4;
	
	public CustomLineVertex (Vector3 position)
	{
		this.position = position;
	}
	
	public CustomLineVertex (float width)
	{
		this.width = width;
	}
	
	public CustomLineVertex ()
	{
	}
}
