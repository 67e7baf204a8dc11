// Stand-in for the ex2D bitmap-font text component: the text it shows and the camera it is drawn for.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Camera renderCamera;
}
