/*
 * Watches the hinge angle reported by A0016_PippiController every frame. Once the angle passes a
 * fall threshold, it hands the character over to a spawned fall animation: it sets falling state,
 * hides the physics body, freezes rotation and removes the mouth. Outside the danger band it plays
 * an almost-fall voice line, throttled by a three-second WaitTimer. Inside the band it plays an
 * audience reaction once. Scene objects are found by name in Start, so those names must exist.
 */
using UnityEngine;
using System.Collections;

public class A0016_PippiAnim : MonoBehaviour {

    private A0016_PippiController pippiController;
    private A0016_GameController gameController;
    private A0016_MouthAnim mouth;
    private Transform pippiPivot;
    private A0016_Audience audience;

    public float dangerAngle;
    public bool playDangerSound;

    bool holding = false;

    /// <summary>
    /// These two flags are cleared by A0016_PippiController.ResetPosition, which lets a fall
    /// trigger again.
    /// </summary>
    public bool isPlaying_Fall_anim;
    public bool falling;

    public Transform pippi_FallRight;
    public Transform pippi_FallLeft;

    public Transform fall;

    public bool playAudience;

    // Use this for initialization
    void Start()
    {
        audience = GameObject.Find("AudienceObject").GetComponent<A0016_Audience>();
        pippiController = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
        pippiPivot = GameObject.Find("Pippi_Pivot").transform;
        leftArrow = GameObject.Find("Left_Help_Arrow").transform;
        rightArrow = GameObject.Find("Right_Help_Arrow").transform;
        gameController = Camera.main.GetComponent<A0016_GameController>();
		timer = GameObject.Find("AC_TimerObject").GetComponent<AC_Timer>();
        mouth = GameObject.Find("Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
    }

    void Update()
    {

        // The fall threshold depends on direction: -50 degrees when walking left to right,
        // otherwise -70. An angle of -60 makes a left-to-right character fall, but not a
        // right-to-left one.
        float fallAngle = -50;

        if (!pippiController.fromLeftToRight)
            fallAngle = -70;

        // The -125 and 125 bounds and the falling flag keep the fall from triggering more than
        // once. Reaching the end position also blocks it.
        if (pippiController.CheckAngle() < fallAngle && pippiController.CheckAngle() > -125 && !falling && !pippiController.atEndPos)
        {
            pippiController.SetFallingState(true);
            pippiController.ShowPippiPhysics(false);
            pippiController.FreezePhysics(true);
            fall = Instantiate(pippi_FallRight, pippiPivot.position, pippi_FallRight.rotation) as Transform;
            isPlaying_Fall_anim = true;
            falling = true;
            mouth.SetMouth_ToFalling();
            HideLeftArrow();
            HideRightArrow();
        }
        else if (pippiController.CheckAngle() > 50f && pippiController.CheckAngle() < 125 && !falling && !pippiController.atEndPos)
        {
            pippiController.SetFallingState(true);
            pippiController.ShowPippiPhysics(false);
            pippiController.FreezePhysics(true);
            fall = Instantiate(pippi_FallLeft, pippiPivot.position, pippi_FallLeft.rotation) as Transform;
            isPlaying_Fall_anim = true;
            falling = true;
            mouth.SetMouth_ToFalling();
            HideLeftArrow();
            HideRightArrow();
        }

        // Both comparisons are strict, so an angle exactly at ±dangerAngle matches neither this
        // branch nor the next.
        if (pippiController.CheckAngle() < dangerAngle && pippiController.CheckAngle() > -dangerAngle)
        {
            // playAudience makes the audience play only once per return to the safe band; the
            // almost-fall branch clears it again.
            if (!playAudience)
            {
                playAudience = true;
                audience.Play_Extra(true, 1);
                
            }
            HideLeftArrow();
            HideRightArrow();

        }
        else if (pippiController.CheckAngle() > dangerAngle && !falling || pippiController.CheckAngle() < -dangerAngle && !falling)
        {
            if (!holding && !pippiController.GetFallingState() && !gameController.gameHasEnded)
            {
                // WaitTimer sets holding for three seconds, which limits the voice line to one per
                // three seconds while the character stays tilted.
                StartCoroutine("WaitTimer", 3f);
				mouth.StartAnim(A0016_SoundTypes.AlmostFallSound);
                playAudience=false;
            }
        }

		// Arrows appear only while the timer value is under 20, the tilt exceeds 6 degrees and no
		// fall or game end has happened.
		if (pippiController.CheckAngle() > 6 && !falling && !gameController.gameHasEnded && timer.GetTimerValue() < 20)
        {
            ShowLeftArrow();

        
        }
		else if (pippiController.CheckAngle() < -6 && !falling && !gameController.gameHasEnded && timer.GetTimerValue() < 20)
        {
            ShowRightArrow();

        }
    }

    Transform leftArrow;
    Transform rightArrow;
	AC_Timer timer;

    public void HideLeftArrow()
    {
       
    }

    void ShowLeftArrow()
    {
       
    }

    public void HideRightArrow()
    {
      
    }

    void ShowRightArrow()
    {

    }


    IEnumerator WaitTimer(float WaitTime)
    {
        holding = true;
        yield return new WaitForSeconds(WaitTime);
        holding = false;
    }
}
