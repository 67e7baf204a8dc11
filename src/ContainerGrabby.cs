/*
 * A cup that a pourer fills frame by frame: each Fill call raises the content sprite's local y
 * from MIN_LIQUID toward MAX_LIQUID at a fixed rate per second. Passing the top starts an overfill
 * sequence. The cup turns inactive, plays a spill animation and sound, and after a delay fades the
 * spill out, after which a tween callback returns it to Idle. ResetStates empties the stored state
 * again.
 */
using UnityEngine;
using System.Collections;

public class ContainerGrabby : Grabby {
    /// <summary>
    /// These limits are local y positions of the content sprite. The full travel is 32 units, so at
    /// FILL_SPEED 20 an empty cup fills after 1.6 seconds of pouring.
    /// </summary>
    public const float MIN_LIQUID = -3f;
    public const float MAX_LIQUID = 29f;
    const float FILL_SPEED = 20f, DRINK_SPEED = 20f;
    exSpriteAnimation _contentAnimation, _fullAnimation;
    GameObject _fullObject;
    public Transform _contentTransform;
    LiquidType _liquidType;
    bool isOverfilled;
    public float currentLiquidLevel = MIN_LIQUID;
    public LiquidType LiquidType {
        get {
            return _liquidType;
        }
    }
    protected override void Start() {
        base.Start();
        _contentTransform = trans.FindChild(TeaPartyController.CUP_CONTAINER_NAME);
        _contentAnimation = _contentTransform.gameObject.GetComponent<exSpriteAnimation>();
        _contentTransform.localPosition = new Vector3(_contentTransform.localPosition.x, MIN_LIQUID, _contentTransform.localPosition.z);
        _fullObject = trans.FindChild(TeaPartyController.CUP_FULL_NAME).gameObject;
        _fullAnimation = _fullObject.GetComponent<exSpriteAnimation>();
        
        iTween.Init(_fullObject);
    }
    /// <summary>
    /// Returns false only while overfilled. The first liquid poured into an empty cup fixes its
    /// type, and later liquids keep it. Example: at level 28 with deltaTime 0.1 the new level is
    /// 30, above 29, so the level is pinned at 29 and Overfill runs.
    /// </summary>
    public bool Fill(LiquidType fillingLiquid, PouringGrabby pouringGrabby) {
        bool found = false;
        if (!isOverfilled) {
            if (_liquidType == LiquidType.Empty) {
                _liquidType = fillingLiquid;
                if (_liquidType == LiquidType.Coffee) {
                    _contentAnimation.Stop(); // should revert to frame 0
                } else {
                    _contentAnimation.Play(TeaPartyController.CONTENT_LEMONADE_ANIMATION);
                }
            }
            found = true;
            float newLiquidLevel = currentLiquidLevel + (FILL_SPEED * Time.deltaTime);
            if (newLiquidLevel > MAX_LIQUID) {
                currentLiquidLevel = MAX_LIQUID;
                Overfill();
            } else {
                currentLiquidLevel = newLiquidLevel;
                UpdateLiquidLevel(currentLiquidLevel);
            }
        }
        return found;
    }
    void Overfill() {
        isOverfilled = true;
        state = GrabbyState.Inactive;
        if (_liquidType == LiquidType.Coffee) {
            _fullAnimation.Play(TeaPartyController.FULL_COFFEE_ANIMATION);
        } else {
            _fullAnimation.Play(TeaPartyController.FULL_LEMONADE_ANIMATION);
        }
        GameController.PlaySound(SFX.GetSFX("UnlocalizedSounds/Effects/Pour_too_much_coffee"));
        
        StartCoroutine(ResetOverfill());
    }
    
    /// <summary>
    /// Waits 1.5 s, then fades the spill out over 1 s. iTween then calls AfterResetOverfill on this
    /// cup's GameObject, which clears the flag, restores Idle and snaps alpha back to 1 for the
    /// next spill.
    /// </summary>
    IEnumerator ResetOverfill() {
        yield return new WaitForSeconds(1.5f);
        UpdateLiquidLevel(MAX_LIQUID);
        iTween.FadeTo(_fullObject, iTween.Hash("alpha", 0f, "time", 1f, "oncomplete", "AfterResetOverfill", "oncompletetarget", _gameObject));
    }
    public void UpdateLiquidLevel(float liquidLevel) {
        _contentTransform.localPosition = new Vector3(_contentTransform.localPosition.x, liquidLevel, _contentTransform.localPosition.z);
    }
    void AfterResetOverfill() {
        isOverfilled = false;
        _fullAnimation.Stop();
        state = GrabbyState.Idle;
        iTween.FadeTo(_fullObject, iTween.Hash("alpha", 1f, "time", 0f));
    }
    /// <summary>
    /// Clears the type, flag and stored level, but leaves the content sprite where it is until
    /// UpdateLiquidLevel is called.
    /// </summary>
    public void ResetStates() {
        _liquidType = LiquidType.Empty;
        isOverfilled = false;
        currentLiquidLevel = MIN_LIQUID;
    }
}
