using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws distinct numbers from 0 to count-1; when all are used a fresh round begins.
/// </summary>
public class RandomPool
{
	int count;
	List<int> left = new List<int>();

	public RandomPool(int count)
	{
		this.count = count;
	}

	public int GetRandomNumber()
	{
		if(left.Count == 0)
		{
			for(int i = 0; i < count; i++)
				left.Add(i);
		}

		int index = Random.Range(0, left.Count);
		int number = left[index];
		left.RemoveAt(index);
		return number;
	}
}
