/*
 * Scales this GUIText's font size with screen width, 25 at 854 pixels.
 */
using UnityEngine;

public class TextSizeUpdate : MonoBehaviour {

	static int size;
	void Start () {
		size = Screen.width*25/854;
		transform.GetComponent<GUIText>().fontSize = size;
	}
	
	void Update () {
	
	}
}
