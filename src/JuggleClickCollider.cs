using UnityEngine;
//
// The tap target of one juggling piece: a trigger that follows the piece, so taps hit it and the
// piece's own collider is left to the physics.
public class JuggleClickCollider : MonoBehaviour
{
	//
	public Transform juggleObject;
	//
	void Awake()
	{
		collider.isTrigger = true;
	}
	//
	void Update()
	{
		// The piece destroys this object with itself, so it is always there while this runs.
		transform.position = juggleObject.position;
	}
}
