/*
 * Base for draggable scene objects. A touch grabs an Idle or Returning object, moves it to a fixed
 * z and keeps the finger-to-object offset so it drags without jumping. Releasing tweens it back
 * toward the position recorded in Start, and the tween's completion callback restores the exact
 * origin and the Idle state. Inactive objects can be neither grabbed nor released.
 */
using UnityEngine;

public class Grabby : MonoBehaviour {
    /// <summary>
    /// Grabbed and returning objects are moved to these z values; the original z is restored only
    /// on arrival.
    /// </summary>
    public const float GRABBED_OBJECT_Z = -2000, RELEASED_OBJECT_OFFSET = -1950;
    protected string releaseTweenName;
    public GameObject _gameObject;
    public Vector3 originalPosition;
    public Transform trans;
    public GrabbyState state;
    protected Vector3 grabbedOffset = Vector3.zero;
    protected GenericTouch lastKnownTouch;
    protected virtual void Start() {
        originalPosition = gameObject.transform.position;
        trans = transform;
        _gameObject = gameObject;
        releaseTweenName = "releaseTween" + gameObject.name;
        iTween.Init(gameObject);
    }
    public GameObject GrabObject(GenericTouch touch) {
        if (state == GrabbyState.Idle || state == GrabbyState.Returning) {
            state = GrabbyState.Grabbed;
            lastKnownTouch = touch;
            iTween.Stop(_gameObject);
            trans.position = new Vector3(trans.position.x, trans.position.y, GRABBED_OBJECT_Z);
            Vector3 touchPoint = Camera.main.ScreenToWorldPoint(touch.position);
            touchPoint.z = trans.position.z;
            float distanceToTouchPoint = Vector3.Distance(touchPoint, trans.position);
            // Normalizing and then scaling by the distance gives just trans.position minus
            // touchPoint. MoveWithTouchOffset adds it back so the grabbed point stays under the
            // finger.
            grabbedOffset = (trans.position - touchPoint).normalized * distanceToTouchPoint;
            return _gameObject;
        }
        return null;
    }
    /// <summary>
    /// Inactive objects ignore release, so a cup claimed for pouring or overfilling keeps its
    /// place.
    /// </summary>
    public virtual void ReleaseObject() {
        if (state != GrabbyState.Inactive) {
            state = GrabbyState.Returning;
            iTween.Stop(_gameObject);
            trans.position = new Vector3(trans.position.x, trans.position.y, RELEASED_OBJECT_OFFSET);
            Vector3 returnPosition = new Vector3(originalPosition.x, originalPosition.y, RELEASED_OBJECT_OFFSET);
            iTween.MoveTo(_gameObject,
                          iTween.Hash("name", releaseTweenName,
                                      "position", returnPosition,
                                      "time", 0.5f,
                                      "oncomplete", "ArrivedToOrigin",
                                      "easetype", iTween.EaseType.easeInOutSine));
            grabbedOffset = Vector3.zero;
        }
    }
    void ArrivedToOrigin() {
        trans.position = originalPosition;
        state = GrabbyState.Idle;
    }
    public virtual void MoveWithTouchOffset(GenericTouch touch) {
        lastKnownTouch = touch;
        Vector3 touchStart = Camera.main.ScreenToWorldPoint(touch.position);
        touchStart.z = trans.position.z;
        touchStart += grabbedOffset;
        trans.position = touchStart;
    }
    public Vector3 GetTouchPointAsWorldPoint(GenericTouch touch) {
        lastKnownTouch = touch;
        Vector3 touchStart = Camera.main.ScreenToWorldPoint(touch.position);
        touchStart.z = trans.position.z;
        return touchStart;
    }

}
