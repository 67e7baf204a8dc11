// Stand-in for the Unity engine's TextAsset: a text file's contents.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}
	}
}
