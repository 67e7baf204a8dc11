/*
 * Flies a spawned dough piece to the first child of the assigned dough over 0.35 s, then calls
 * SackDough on the assigned shape manager and destroys itself. dough and csm must be set before
 * Start runs.
 */
using UnityEngine;

public class CookingDoughPieceReturnToDough : MonoBehaviour 
{

    Transform myTransform;
    GameObject myGameObject;
    public Transform dough;
    public CookingShapeManager csm;

    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
    }

	// Use this for initialization
	void Start () 
    {
        dough = dough.GetChild(0);
        ReturnToTheDough();
	}

    void ReturnToTheDough()
    {
        iTween.MoveTo(myGameObject, iTween.Hash("x", dough.position.x, "y", dough.position.y, "z", dough.position.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine , "onComplete", "GrowDough"));
    }

    void GrowDough()
    {
      
        csm.SackDough();
        Destroy(myGameObject);
    }
	// Update is called once per frame
	void Update () 
    {
	
	}


}
