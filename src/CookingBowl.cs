/*
 * Plays a one-shot pouring animation for the bowl. Awake records where the bowl starts and then
 * jumps it to a fixed staging position. One second after Start it chains four iTween moves through
 * onComplete callbacks, rotating the bowl 180 degrees about z and releasing the dough child at the
 * third step. The last step returns the bowl to the recorded position and an upright rotation.
 */
using UnityEngine;
using System.Collections;

public class CookingBowl : MonoBehaviour 
{

    Transform myTransform;
    GameObject myGameObject;
	
    Vector3 originalPosition;

    private Vector3 step1Position = new Vector3(-308.6981f, 259.6406f, -496.9626f);
    private Vector3 step2Position = new Vector3(-308.6981f, 605.186f, -44.23315f);
    private Vector3 step3Position = new Vector3(-308.6981f, 705.186f, -44.23315f);
 
    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
        // Captured before the jump below, so step 4 brings the bowl back here rather than to the
        // staging position.
        originalPosition = myTransform.position;

        PositionInLastStagePosition();
    }


	// Use this for initialization
	void Start () 
    {
        StartCoroutine(DropDoughAnimation(1));
	}

    void PositionInLastStagePosition()
    {
        myTransform.position = new Vector3(-2.232773f, -233.7058f, -496.9626f);
    }

    IEnumerator DropDoughAnimation(float s)
    {
        yield return new WaitForSeconds(s);
        DropDoughAnimationStep1();
    }


    void DropDoughAnimationStep1()
    {
       
          // iTween sends the onComplete name as a message when the tween ends, so renaming a step
          // method silently breaks the chain. The z rotation runs alongside the move.
          iTween.MoveTo(myGameObject, iTween.Hash("x", step1Position.x, "y", step1Position.y, "z", step1Position.z, "time", 0.85f, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "DropDoughAnimationStep2"));

          iTween.RotateTo(myGameObject, iTween.Hash("x", 0, "y", 0, "z", 180, "time", 0.84f, "easetype", iTween.EaseType.easeInOutSine));
        
    }

    void DropDoughAnimationStep2()
    {
       

        iTween.MoveTo(myGameObject, iTween.Hash("x", step2Position.x, "y", step2Position.y, "z", step2Position.z, "time", 0.35f, "easetype", iTween.EaseType.linear, "onComplete", "DropDoughAnimationStep3"));

     
    }
    void DropDoughAnimationStep3()
    {
      

        iTween.MoveTo(myGameObject, iTween.Hash("x", step3Position.x, "y", step3Position.y, "z", step3Position.z, "time", 0.35f, "easetype", iTween.EaseType.linear, "onComplete", "DropDoughAnimationStep4"));

        // Called as the step 3 move starts, not when it ends, so the dough is released while the
        // bowl is still rising.
        Drop();
    }
    void DropDoughAnimationStep4()
    {     
        iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.55f, "easetype", iTween.EaseType.easeInOutSine));

        iTween.RotateTo(myGameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.54f, "easetype", iTween.EaseType.easeInOutSine));
    }

    void Drop()
    {
        myTransform.FindChild("DoughPivot").gameObject.GetComponent<CookingDough>().Drop();
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
