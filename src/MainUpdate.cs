using UnityEngine;

public class MainUpdate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Welcome music plays once, since Play defaults loop to false.
		SoundManager.getInstange ().PlayWelcomeBGM();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
