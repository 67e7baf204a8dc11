/*
 * Moves the balancing character with the mouse or the first touch point. The mover follows a
 * cosine-shaped path between fixed x limits, while a relative force from horizontal mouse speed
 * tilts the body on its hinge. Awake chooses the walking direction from the last visited room and
 * mirrors the model to match. When the timer passes 2 and there is no input, PushTimer applies
 * random impulses. The other scripts read the hinge angle through CheckAngle and drive falling,
 * visibility, controls and reset through the public methods.
 */
using UnityEngine;
using System.Collections;

public class A0016_PippiController : MonoBehaviour {

    public AC_Timer timer;

    A0016_GameController controller;

    public Transform pippiBody;
    public Transform pippi;
    public Transform weight;
    public HingeJoint hinge;
    public float dangerAngle;
    public float speed;

    bool isPushing;
   

    A0016_PippiAnim anim;

    bool isVisible;
    bool isFalling;
    public bool atEndPos;
    bool controlsDisabled;

    Vector3 startPosition;
    Quaternion startRotation;
    Vector3 mover_startPosition;

    /// <summary>
    /// This is the upper bound of the random push impulse; ResetPosition sets it to 0.
    /// </summary>
    public float forceMultiplier;

    public bool isHolding;
    public float amplitude;
    public float period;
    public float adjustment;
    public float pushSpeed;
    public float ipadPushSpeed;


    void Awake()
    {
        isVisible = true;
        FreezePhysics(true);
       
        // Entering from Room8_Attic2 means walking left to right; any other previous room means
        // right to left.
        if (Settings.GetLastVisitedRoom().Equals("Room8_Attic2"))
            fromLeftToRight = true;
        else
            fromLeftToRight = false;

        timer = GameObject.Find("AC_TimerObject").GetComponent<AC_Timer>();

        // AddComponent runs the new component's Awake at once, so its lists exist before
        // MirrorPippi or UnMirrorPippi is called.
        A0016_PippiMirrorInitiation initiator = pippi.gameObject.AddComponent<A0016_PippiMirrorInitiation>();

        if(fromLeftToRight)
        {
            initiator.UnMirrorPippi();
            goalPoint = initiator.rightGoalPoint;
            pippiBody.position = pippi.transform.position;
        }
        else
        {
            //right side
            initiator.MirrorPippi();
            goalPoint = initiator.leftGoalPoint;

            Vector3 vec = pippi.position;
            // On the right-hand start, the character is placed at fixed coordinates, and the
            // physics body is moved along with it.
            vec.x = 3.998583f;
            vec.y = -0.07883f;

            pippi.position = vec;
            pippiBody.position = pippi.position;
        }

        // Both start values capture the position after mirroring, so ResetPosition returns to the
        // start point for the chosen side.
        startPosition = pippi.position;
        mover_startPosition = pippi.position;

        startRotation = pippi.rotation;
        weight = GameObject.Find("Pippi_Pivot/Weight").transform;
        anim = GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Pippi_FallAnim").GetComponent<A0016_PippiAnim>();
        initiator.anim = anim;
        controller = Camera.main.transform.GetComponent<A0016_GameController>();
        
    }

    Ray pos;

    float goalPoint;

    public bool fromLeftToRight;

    public bool isAttachedToMouse;

    bool holdit;
    Vector3 lastOkPosition;


    // Update is called once per frame
    void Update()
    {
		// Mouse input is used in the editor and web player; on Android only the first touch is
		// read. If neither applies, the ray from the previous frame is reused.
		if(Application.isWebPlayer||Application.isEditor)
		{
          pos = Camera.main.ScreenPointToRay(Input.mousePosition);
        }

		if(Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
		{
            pos = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        }

        float dir = 0;
        float speedMulti = 0;



        // A negative raw mouse speed with a positive angle halves the push, and a negative speed
        // with a negative angle keeps it full. For example, speed 2, angle 10, pushSpeed 65 and
        // deltaTime 0.02 give dir 1 and speedMulti 2*65*1*0.02 = 2.6.
        speed = Input.GetAxisRaw("Mouse X");

        if (speed < 0)
        {
            if (CheckAngle() > 0)
                dir = 0.5f;
            else if (CheckAngle() < 0)
                dir = 1;
        }
        else if (speed > 0)
        {
            if (CheckAngle() > 0)
                dir = 1;
            else if (CheckAngle() < 0)
                dir = 0.5f;
        }

        speedMulti = speed * (pushSpeed*dir) * Time.deltaTime;

        if(isAttachedToMouse && !isFalling && !controlsDisabled && isHolding)
        {
            // The y value comes from SetYPosition plus adjustment, so the mover follows a fixed
            // curve and the pointer only controls x.
            transform.position = new Vector3(pos.origin.x, SetYPosition(pos.origin.x) + adjustment, transform.position.z);

            // The first frame past a limit clamps to it and stores lastOkPosition. Later frames
            // stay pinned there until x is back inside the limits. The left limit also forces y to
            // 0.42.
            if (transform.position.x >= 4.1f)
            {
                if(!holdit)
                {
                    transform.position = new Vector3(4.1f, transform.position.y, transform.position.z);
                    lastOkPosition = transform.position;
                    holdit = true;
                }
                else
                {
                    transform.position = lastOkPosition;
                }
            }
            else if(transform.position.x <= -5.5f)
            {
                 if (!holdit)
                {
                    transform.position = new Vector3(-5.5f, 0.42f, transform.position.z);
                    lastOkPosition = transform.position;
                    holdit = true;
                }
                 else
                 {
                     transform.position = lastOkPosition;
                 }
            }
            else
            {
                holdit = false;
                lastOkPosition = transform.position;
            }
           

            // The force acts along the body's local left axis, and VelocityChange ignores mass.
            pippi.transform.rigidbody.AddRelativeForce(Vector3.left * speedMulti, ForceMode.VelocityChange);
            
		}
		

        // While input is absent and the timer value is above 2, the isPushing flag allows only one
        // random push at a time.
        if(speed <= 0 && timer.GetTimerValue() > 2 && !isFalling && !isPushing)
        {
           StartCoroutine("PushTimer");
        }



        // atEndPos latches once the mover crosses goalPoint in the walking direction. Only
        // ResetPosition clears it.
        if(fromLeftToRight)
        {
            if(transform.position.x > goalPoint)
            {
		
                atEndPos = true;
            }

        }
        else
        {
            if(transform.position.x < goalPoint)
            {
                atEndPos = true;
            }
        }
        
    }

    

    public void AttachToPippi()
    {
        isAttachedToMouse = true;
    }

    public void ShowPippiPhysics(bool show)
    {
        isVisible = show;
        Renderer[] pippiRenderers = GameObject.Find("Pippi_Body").GetComponentsInChildren<Renderer>();

        foreach (Renderer rendie in pippiRenderers)
        {
            // The fall animation renderer is skipped, so the physics body can be hidden without
            // hiding the fall animation.
            if(rendie.name != "Pippi_FallAnim")
                rendie.enabled = show;
        }
    }

    public bool GetVisibleState()
    {
        return isVisible;
    }

    public bool GetFallingState()
    {
        return isFalling;
    }

    public float CheckAngle()
    {
        return hinge.angle;
    }

    public void SetFallingState(bool falling)
    {
        // The falling sound plays only on the change from not falling to falling.
        if(!isFalling && falling)
        Camera.main.gameObject.GetComponent<A0016_GameController>().PlayFallingSound();

        isFalling = falling;
    }

    public void DisableControls()
    {
        controlsDisabled = true;
    }

    public void EnableControls()
    {
        controlsDisabled = false;
    }

    public void FreezePhysics(bool stop)
    {
        // Only rotation is frozen; position stays under physics.
        pippi.rigidbody.freezeRotation = stop;
    }

    public bool CheckIfEndPos()
    {
        return atEndPos;
    }

    /// <summary>
    /// The steps restore the animation flags, remove the spawned fall and win clones, restore pose
    /// and position, and reset speeds and controls, visibility and the hinge spring.
    /// </summary>
    public void ResetPosition()
    {
        anim.isPlaying_Fall_anim = false;
        anim.falling = false;
        DestroyPippiAnimObjects();
        ResetRotation();
        pippi.position = startPosition;
        transform.position = pippi.position;
        pippi.rigidbody.drag = 0;
        speed = 0;
        ResetPushSpeed();
        forceMultiplier = 0;
        EnableControls();
        FreezePhysics(true);
        ShowPippiPhysics(true);
        atEndPos = false;
        ResetDamper();
    }

    void ResetPushSpeed()
    {
        pushSpeed = 65;
        ipadPushSpeed = 2;
    }

    void ResetRotation()
    {
        pippi.rotation = startRotation;
    }

    void ResetDamper()
    {
        // The new spring keeps its other fields at their default of zero, so only damping stays on
        // the hinge.
        JointSpring spring = new JointSpring();
        spring.damper = 100;
       
        hinge.spring = spring;
    }

    void DestroyPippiAnimObjects()
    {
        Destroy(GameObject.Find("Pippi_FallLeft(Clone)"));
        Destroy(GameObject.Find("Pippi_FallRight(Clone)"));
        Destroy(GameObject.Find("Pippi_Win(Clone)"));
    }

    IEnumerator PushTimer()
    {
        isPushing = true;
        // Integer Random.Range(0, 2) gives 0 or 1. Case 0 pushes along -left, which is right; case
        // 1 pushes left. The same random delay runs before and after the impulse, so a 2-second
        // draw blocks the next push for 4 seconds.
        float randomTime = Random.Range(0f, 3f);
        int randomDir = Random.Range(0, 2);
        float randomForce = Random.Range(1f, forceMultiplier);

        yield return new WaitForSeconds(randomTime);

        switch (randomDir)
        {
            case 0:
                pippi.transform.rigidbody.AddForce(-Vector3.left * randomForce, ForceMode.Impulse);
                break;
            case 1:
                pippi.transform.rigidbody.AddForce(Vector3.left * randomForce, ForceMode.Impulse);
                break;
        }

        yield return new WaitForSeconds(randomTime);

        isPushing = false;
    }

    float SetYPosition(float xPos)
    {
        // For example, amplitude 0.5 and period 1 give 0.5 at x = 0 and 0.5*cos(1) ≈ 0.27 at x =
        // 1.
        return amplitude * Mathf.Cos(period * xPos);
    }
}
