/*
 * Owns the cookie-cutter shapes under this object and the cookies stamped with them. Awake
 * attaches a CookingShape to each child, creates the frosting bag manager on the sibling
 * FrostingBags and picks one random shape as chosen. Shapes call back here to grow the newest
 * cookie, to shrink and resize the dough, and to ask whether interaction is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookingShapeManager : MonoBehaviour
{
	private Transform myTransform;
	private GameObject myGameObject;
	
	public Dictionary<GameObject, string> shapes;
	public List<GameObject> cookies;
	
	public Transform choosenShapePosition;
	public CookingDough dough;
	
	public CookingFrostingBagManager cfbm;
	
	void Awake()
	{
		myTransform = transform;
		myGameObject = gameObject;
		// Created before the shapes are added, because choosing a shape at the end of Awake writes
		// its state into this map.
		shapes = new Dictionary<GameObject, string>();
		cookies = new List<GameObject>();
		choosenShapePosition = GameObject.Find("ChoosenShapePosition").transform;
		
		cfbm = myTransform.parent.FindChild("FrostingBags").gameObject.AddComponent<CookingFrostingBagManager>();
		cfbm.csm = this;
		
		AddCookingShapesScripts();
		RandomlyChooseOneOfTheShapes();
	}
	
	private void RandomlyChooseOneOfTheShapes()
	{
		CookingShape[] cs = myGameObject.GetComponentsInChildren<CookingShape>();
		List<CookingShape> notSameList = new List<CookingShape>();
		foreach (CookingShape c in cs)
		{
			if (c.gameObject != myGameObject && c.transform != choosenShapePosition)
			{
				notSameList.Add(c);
			}
		}
		CookingShape toUse = notSameList[Random.Range(0, notSameList.Count)];
		toUse.SelectAsChoosen();
	}
	
	
	private void AddCookingShapesScripts()
	{
		for (int i = 0;  i < myTransform.GetChildCount(); i++)
		{
			myTransform.GetChild(i).gameObject.AddComponent<CookingShape>();
		}
	}
	
	public void ShrinkDoughAndGrowCookie()
	{
		if(cookies[cookies.Count -1].GetComponent<CookingCookie>().Grow())
		{
			if (dough != null) dough.Shrink();
		}
		
	}
	
	public void DoughieEffectOnLastCookie()
	{
		cookies[cookies.Count - 1].GetComponent<CookingCookie>().DoughieEffect();
	}
	
	public void PreSackDough()
	{
		if (dough != null){
		// One extra, because the dragged piece is counted here before CookingShape adds it to
		// cookies.
		int notWorryingAmount = 1;
		dough.Sack(cookies.Count + notWorryingAmount);
		}
	}
	
	public void SackDough()
	{
		if (dough != null)
			dough.Sack(cookies.Count);
	}
	
	public bool CanHavePermissionToInteract()
	{
		// True only if every shape and frosting bag is chooseAble or notInUse; empty maps give
		// true.
		bool rtrn = true;
		foreach(KeyValuePair<GameObject, string> kvp in shapes)
		{
			if (!kvp.Value.Equals("chooseAble") && !kvp.Value.Equals("notInUse")) rtrn = false;
		}
		
		foreach(KeyValuePair<GameObject, string> kvp in cfbm.frostingBags)
		{
			if (!kvp.Value.Equals("chooseAble") && !kvp.Value.Equals("notInUse")) rtrn = false;
		}
		
		return rtrn;
	}
	
	
	void Update()
	{
	
	}
}
