/*
 * Makes a shard visible and adds physics that keeps it in the XY plane and lets it turn only
 * around Z. When it hits a floor it drops its rigidbody, collider and this script.
 */
using UnityEngine;
//
public class JuggleShard :MonoBehaviour
{
	//
	void Awake()
	{
		//
		gameObject.renderer.enabled = true;
		//
		gameObject.AddComponent<SphereCollider>().radius = 15;
		//
		Rigidbody myRb = gameObject.AddComponent<Rigidbody>();
		myRb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		//
		myRb.mass = 12;
		//
	}
	//
	void Update()
	{
		//
	}
	//
	void OnCollisionEnter(Collision col)
	{
		if(col.collider.name.Contains("Floor"))
		{
			Destroy(gameObject.rigidbody);
			Destroy(gameObject.collider);
			Destroy(this);
		}
	}
}
