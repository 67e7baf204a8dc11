/*
 * Holds one public string field for other components to read or set.
 */
using UnityEngine;

public class CookieData : MonoBehaviour {
	public string _data;
}
