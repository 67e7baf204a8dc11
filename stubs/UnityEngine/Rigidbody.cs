// Stand-in for the Unity engine's Rigidbody.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag = 0f;
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic = false;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;

		// Force and Acceleration, applied over the next step; Impulse and VelocityChange at once on it.
		internal Vector3 pendingAcceleration;
		internal Vector3 pendingVelocityChange;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set
			{
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		// A kinematic body takes no forces.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: pendingAcceleration += force / mass; break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: pendingVelocityChange += force / mass; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

		// The force is given in the body's own axes.
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }

		// One step: forces, gravity and drag into velocity, frozen axes held, the new world position returned.
		internal Vector3 Integrate(float dt)
		{
			velocity += pendingAcceleration * dt + pendingVelocityChange;
			if (useGravity)
				velocity += Physics.gravity * dt;
			pendingAcceleration = Vector3.zero;
			pendingVelocityChange = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			return transform.position + velocity * dt;
		}
	}
}
