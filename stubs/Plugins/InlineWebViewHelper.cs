// Stand-in for the in-game web view plug-in: shows a web page over the game (here: logs the page it would show).
using UnityEngine;

public class InlineWebViewHelper : MonoBehaviour
{
	public string url;

	void Start()
	{
		Debug.Log("InlineWebViewHelper: showing " + url);
	}
}
