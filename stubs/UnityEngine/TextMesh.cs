// Stand-in for the Unity engine's TextMesh: the text only.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; }
	}
}
