/*
 * When this piece is destroyed, it reports its colour and parent name to the CookingRecepie
 * object.
 */
using UnityEngine;

public class CookingIngredientPiece : MonoBehaviour {
	public Color iColor;
	public string parentGameObjectName;
	public CookingRecepie cRecepie;

	private void Start () {
	}

	private void Update () {
	}
	
	protected void OnDestroy () {
		var go = GameObject.Find("CookingRecepie");
		// Nothing is reported if no CookingRecepie object is present.
		if (go != null) {
			cRecepie = go.GetComponent<CookingRecepie>();
			var c = new Color(iColor.r, iColor.g, iColor.b, 250);
			cRecepie.FindAdd(parentGameObjectName, c);
		}
	}
}
