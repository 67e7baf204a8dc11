/*
 * A pot or jug that, when held over a cup, glides to a fixed point above it and plays pouring
 * animations and a looping sound. While pouring, it fills that cup once per frame from Update.
 * _pourState drives it: Idle follows the finger, ReadyingToPour tweens into place, Pouring fills,
 * and Returning moves back toward the finger until within 10 units. The claimed cup is set
 * Inactive and set back to Idle when pouring stops, so an already claimed cup cannot be taken by
 * another pourer.
 */
using UnityEngine;

public class PouringGrabby : Grabby {
    // ------------------ CONSTANTS ---------------------------
    // these points are magic!! they were chosen with Photoshop's "Pick Color"
    // tool pointing at certain pixels in the sprites. they match with the "Pouring@"
    // frames in "TP_Coffee_Pot_Atlas.png" and "TP_Lemonade_Jug_Atlas.png"
    private static readonly Vector3
        pouringCoffeeOffset = Vector3.right * 79 + Vector3.up * 121,
        pouringLemonadeOffset = Vector3.right * 75 + Vector3.up * 116;
    // ------------------ NORMAL VARIABLES -----------------------
    private string pourTweenName;
    private ContainerGrabby targetContainer;
    private exSpriteAnimation containerAnimation, liquidAnimation;
    private LiquidType _containedLiquid;
    public PourState _pourState;
    Vector3 _pouringPointOffset;
    private AudioSource loopingAudioSource;
    protected override void Start() {
        base.Start();
        // associate the liquid and set the animations
        if (gameObject.name == TeaPartyController.COFFEE_POT) {
            _containedLiquid = LiquidType.Coffee;
        } else {
            _containedLiquid = LiquidType.Lemonade;
        }
        containerAnimation = gameObject.GetComponent<exSpriteAnimation>();
        liquidAnimation = trans.GetChild(0).gameObject.GetComponent<exSpriteAnimation>();
        pourTweenName = "pourTween" + _gameObject.name;
        // World-space offset from the object to its PouringPoint child. As in Grabby.GrabObject,
        // normalizing and scaling by the distance leaves the plain difference.
        _pouringPointOffset = _gameObject.transform.FindChild("PouringPoint").position;
        float distanceToPouringPoint = Vector3.Distance(_pouringPointOffset, _gameObject.transform.position);
        _pouringPointOffset = (_pouringPointOffset - _gameObject.transform.position).normalized * distanceToPouringPoint;
        // An extra AudioSource plays the loop for the whole pour; PlayPourAnimation starts it and
        // StopPouring stops it.
        loopingAudioSource = _gameObject.AddComponent<AudioSource>();
        loopingAudioSource.loop = true;
        loopingAudioSource.clip = SFX.GetSFX("UnlocalizedSounds/Effects/Pour_coffee_loop");
    }
    void Update() {
        if (_pourState == PourState.Returning) {
            ReturnToTouch();
        } else if (_pourState == PourState.Pouring) {
            targetContainer.Fill(_containedLiquid, this);
        }
    }
    private void ReturnToTouch() {
        Vector3 touchPoint = Camera.main.ScreenToWorldPoint(lastKnownTouch.position);
        touchPoint.z = trans.position.z;
        touchPoint += grabbedOffset;
        // Moves at 1000 units per second toward the finger plus the grab offset. Within 10 units
        // the pot counts as back and follows the touch again. Example: 500 units away at deltaTime
        // 0.02, it closes 20 units this frame.
        if (Vector3.Distance(trans.position, touchPoint) > 10f) {
            trans.position = Vector3.MoveTowards(trans.position, touchPoint, 1000f * Time.deltaTime);
        } else {
            _pourState = PourState.Idle;
        }
    }
    /// <summary>
    /// Meant to be called repeatedly while the pot is over a target. From Idle it claims an idle
    /// cup and starts a 0.5 s glide whose callback is PlayPourAnimation. If the target is not an
    /// idle cup, or differs from the cup already claimed, any pour is stopped and the pot follows
    /// the touch.
    /// </summary>
    public void StartPouring(GameObject target, GenericTouch touch) {
        bool requiresStopping = false;
        if (_pourState == PourState.Idle) {
            ContainerGrabby cg = target.GetComponent<ContainerGrabby>();
            if (cg != null && cg.state == GrabbyState.Idle) {
                cg.state = GrabbyState.Inactive;
                targetContainer = cg;
                _pourState = PourState.ReadyingToPour;
                Vector3 pouringPoint = new Vector3(target.transform.position.x, target.transform.position.y, trans.position.z);
                if (_containedLiquid == LiquidType.Coffee) {
                    pouringPoint += pouringCoffeeOffset;
                } else {
                    pouringPoint += pouringLemonadeOffset;
                }
                iTween.MoveTo(_gameObject, iTween.Hash(
                    "name", pourTweenName,
                    "position", pouringPoint,
                    "time", 0.5f,
                    "oncomplete", "PlayPourAnimation",
                    "easetype", iTween.EaseType.easeOutSine));
            } else {
                requiresStopping = true;
            }
        }
        if (targetContainer != target.GetComponent<ContainerGrabby>()) {
            requiresStopping = true;
        }
        if (requiresStopping) {
            StopPouring();
            MoveWithTouchOffset(touch);
        }
    }

    /// <summary>
    /// While Returning, the touch is only recorded so ReturnToTouch can chase it; placing the pot
    /// directly would fight the MoveTowards step.
    /// </summary>
    public override void MoveWithTouchOffset(GenericTouch touch) {
        lastKnownTouch = touch;
        if (_pourState != PourState.Returning) {
            base.MoveWithTouchOffset(touch);
        }
    }
    void StartFollowTouchAgain() {
        _pourState = PourState.Idle;
    }
    void PlayPourAnimation() {
        _pourState = PourState.Pouring;
        loopingAudioSource.Play();
        if (_containedLiquid == LiquidType.Coffee) {
            containerAnimation.Play(TeaPartyController.COFFEE_POT_POURING_ANIMATION);
            liquidAnimation.Play(TeaPartyController.COFFEE_POT_POURING_LIQUID_ANIMATION);
        } else {
            containerAnimation.Play(TeaPartyController.LEMONADE_JUG_POURING_ANIMATION);
            liquidAnimation.Play(TeaPartyController.LEMONADE_JUG_POURING_LIQUID_ANIMATION);
        }
    }
    /// <summary>
    /// When Pouring, this stops sound and animations, frees the cup and starts the return to the
    /// finger. When ReadyingToPour, it frees the cup, stops the glide and starts the return too.
    /// Other states do nothing.
    /// </summary>
    public void StopPouring() {
        if (_pourState == PourState.Pouring) {
            loopingAudioSource.Stop();
            containerAnimation.Stop();
            liquidAnimation.Stop();
            iTween.Stop(_gameObject);
            if (targetContainer != null) {
                targetContainer.state = GrabbyState.Idle;
                targetContainer = null;
            }
            _pourState = PourState.Returning;
        } else if (_pourState == PourState.ReadyingToPour) {
            if (targetContainer != null) {
                targetContainer.state = GrabbyState.Idle;
                targetContainer = null;
            }
            iTween.Stop(_gameObject);
            _pourState = PourState.Returning;
        }
    }
    /// <summary>
    /// StopPouring may leave Returning. Forcing Idle afterwards keeps ReturnToTouch from moving the
    /// object while the base release tween runs.
    /// </summary>
    public override void ReleaseObject() {
        StopPouring();
        _pourState = PourState.Idle;
        base.ReleaseObject();
    }
    /// <summary>
    /// Unlike GetTouchPointAsWorldPoint, this adds both the grab offset and the spout offset,
    /// giving where the spout would be with the pot held under the finger. z is set last so the
    /// offsets cannot change it.
    /// </summary>
    public Vector3 GetTouchPointWithPourPointOffsetAsWorldPoint(GenericTouch touch) {
        lastKnownTouch = touch;
        Vector3 touchStart = Camera.main.ScreenToWorldPoint(touch.position);
        touchStart += grabbedOffset;
        touchStart += _pouringPointOffset;
        touchStart.z = trans.position.z;
        return touchStart;
    }
    private void OnDrawGizmos() {
        Gizmos.DrawCube(GetTouchPointWithPourPointOffsetAsWorldPoint(lastKnownTouch), Vector3.one * 20f);
    }
}
