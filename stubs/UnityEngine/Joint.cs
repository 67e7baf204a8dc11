// Stand-in for the Unity engine's Joint.
namespace UnityEngine
{
	public class Joint : Component
	{
	}
}
