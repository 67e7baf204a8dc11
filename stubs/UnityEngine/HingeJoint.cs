// Stand-in for the Unity engine's HingeJoint.
namespace UnityEngine
{
	// No joint solver runs here: the host sets angle to what the solver would give.
	public class HingeJoint : Joint
	{
		public float angle { get; set; }
		public JointSpring spring { get; set; }
	}
}
