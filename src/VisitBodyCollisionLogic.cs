using UnityEngine;

/// <summary>
/// Added by VisitRigidBoddyCharacter to each of its rigidbodies named "Body": a hit on that body
/// makes the visitor react (hit sprite and groan).
/// </summary>
public class VisitBodyCollisionLogic : MonoBehaviour
{
	public VisitRigidBoddyCharacter vrbc;

	private void OnCollisionEnter (Collision col)
	{
		// A hit is something else than the visitor's own limbs touching the body.
		if (!col.collider.transform.IsChildOf(vrbc.transform))
		{
			vrbc.BodyLogicAction();
		}
	}
}
