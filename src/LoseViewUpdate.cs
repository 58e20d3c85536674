using UnityEngine;

public class LoseViewUpdate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Fight music stops and leftover pause controls are removed before the lose sound plays.
		SoundManager.getInstange().stopFightBgm();
		
		GameObject pauseBtn = GameObject.Find("BtnPause");
		if(pauseBtn != null){
			Destroy(pauseBtn);
		}
		
		GameObject pauseView = GameObject.Find("PauseView");
		if(pauseView != null){
			Destroy(pauseView);
		}
		SoundManager.getInstange().PlayLose();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
