/*
 * Tracks the added ingredients and animates a shared dough. Each FindAdd stores the ingredient
 * colour by key, raises the dough's target height and blends its colour, while LateUpdate eases
 * the dough toward that height. The object survives scene loads but destroys itself once the
 * loaded scene's name lacks Cooking.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookingRecepie : MonoBehaviour
{
	public Dictionary<string,Color> recepie;
	public GameObject dough;
	public Color currentDoughColor;
	
	private float doughMinY = -40.72083f;
	private float doughMaxY;
	private float doughIncease;
	private GameObject aboveBowl;
	private float originalDoughDiff;
	private CookingNextStageButton cnsb;
	
	void Awake()
	{
		recepie = new Dictionary<string,Color>();
		DontDestroyOnLoad(gameObject);
		GetDough();
		// The dough's scene height becomes the cap; the dough then starts at doughMinY, which is
		// also the first target.
		doughMaxY = dough.transform.position.y;
		Vector3 vec = dough.transform.position;
		vec.y = doughMinY;
		dough.transform.position =  vec;
		currentDoughColor = dough.transform.GetChild(0).gameObject.renderer.material.color;
		doughIncease = dough.transform.position.y;
		originalDoughDiff = doughMaxY - dough.transform.position.y;
		
		cnsb = GameObject.Find("NextStageButton").gameObject.GetComponent<CookingNextStageButton>();
	}
	
	private void GetDough()
	{
		dough = GameObject.Find("DoughPivot").gameObject;
	}
	
	void Start()
	{
	
	}
	
	/// <summary>
	/// Adding an existing key sums the colours, alpha included. The rise per call shrinks as the
	/// dough nears doughMaxY, and its target height stops there, so the dough never passes it.
	/// </summary>
	public void FindAdd(string k, Color v)
	{
		if (recepie.ContainsKey(k))
			recepie[k] = recepie[k] + v;
		else
			recepie.Add(k, v);
		
		if (dough != null)
		{
			if (doughIncease < doughMaxY)
			{
				// The rise scales with the gap left: halfway up, the gap over the original is 0.5,
				// so alpha 1 at deltaTime 0.02 raises the target by 0.01.
				doughIncease = Mathf.Min(doughIncease + Time.deltaTime * v.a * (doughMaxY - dough.transform.position.y) / originalDoughDiff, doughMaxY);
			}
		ColorDough(v);
		}
		
		cnsb.MakeReadyForBeforeOven();
	}
	
	private void ColorDough(Color setColor)
	{
		GameObject toColor = dough.transform.GetChild(0).gameObject;
		Vector3 vec = new Vector3(toColor.renderer.material.color.r, toColor.renderer.material.color.g,toColor.renderer.material.color.b);
		Vector3 vecC = new Vector3(setColor.r, setColor.g, setColor.b);
		
		
		// Alpha picks the blend rate per call: exactly 250 uses 10 times deltaTime, exactly 70
		// uses 2, and anything else 0.25; the result's alpha is forced to 1.
		if (setColor.a == 250f)
			vec = Vector3.Lerp(vec, vecC, Time.deltaTime * 10f);
		else if (setColor.a == 70f)
			vec = Vector3.Lerp(vec, vecC, Time.deltaTime * 2f);
		else
			vec = Vector3.Lerp(vec, vecC, Time.deltaTime * 0.25f);
		
		Color toColorSet = new Color(vec.x, vec.y, vec.z, 1f);
		toColor.renderer.material.color = toColorSet;
		currentDoughColor = toColorSet;
	}
	
	public void GetRecepie()
	{
	}

	
	
	void LateUpdate()
	{
		if (!Application.loadedLevelName.Contains("Cooking"))
		{
			DestroyImmediate(gameObject);
		}
		else if (dough != null)
		{	
			Vector3 vec = dough.transform.position;
			vec.y = doughIncease;
			dough.transform.position = Vector3.Lerp(dough.transform.position, vec, Time.smoothDeltaTime);
		}
	}
	
	void OnDestroy()
	{
	}
}
