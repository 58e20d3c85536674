/*
 * Button actions for the menus and the fight screen: Menu and Retry fade the Shadow sprite to
 * opaque black and then change scene, the open methods instantiate a Resources prefab under this
 * button's parent at ViewPos, PauseGame toggles a pause popup together with Time.timeScale and
 * CameraUpdate.pause, and DestroyParent closes the panel around this button. Shadow is found once
 * in Start and shared by both fades.
 */
using UnityEngine;
using System.Collections;

public class BtnFuction : MonoBehaviour {

	private tk2dSprite Shadow;
	private Vector3 ViewPos=new Vector3(0,0,4.7f);
	// Use this for initialization
	void Start () {
		Shadow = GameObject.Find ("Shadow").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator Menu(){
		// WaitForSeconds counts scaled time, so with timeScale 0 left over from a pause the fade
		// loop below would never advance.
		Time.timeScale = 1;
		CameraUpdate.pause = false;
		SoundManager.getInstange ().PlayBtn();
		// Alpha grows 0.1 every 0.02 s, so from alpha 0 the fade takes about ten steps, near 0.2 s
		// of game time.
		while (Shadow.color.a<1){
			Shadow.color=new Color(0,0,0,Shadow.color.a+0.1f);
			yield return new WaitForSeconds(0.02f);
		}
		PlayerManager.LoadPlayerSave ();
		// LoadingScene reads this and goes on to MenuScene.
		LoadingUpdate.loadTo = 0;
		Application.LoadLevel ("LoadingScene");
	}
	void About(){
		Debug.Log ("About");
	}
	void Exit(){
		Application.Quit ();
	}
	void openZMView(){
		GameObject ZMView=Instantiate (Resources.Load ("ZMView_new"))as GameObject;
		ZMView.transform.parent = transform.parent;
		ZMView.transform.localPosition = ViewPos;
	}
	void openFuwen(){
		//打开符文界面
		GameObject FuwenView=Instantiate (Resources.Load ("FuwenView"))as GameObject;
		FuwenView.transform.parent = transform.parent;
		FuwenView.transform.localPosition = ViewPos;
	}
	void openHero(){
		GameObject HeroView=Instantiate (Resources.Load ("HeroView"))as GameObject;
		HeroView.transform.parent = transform.parent;
		HeroView.transform.localPosition = ViewPos;
	}
	
	void deleteSave(){
		// Clears every key, including the heroExp entries that StageManager.win writes.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		Debug.Log ("deleteSave");
	}
	void openShop(){
		GameObject ShopView=Instantiate (Resources.Load ("ShopView"))as GameObject;
		ShopView.transform.parent = transform.parent;
		ShopView.transform.localPosition = ViewPos;
	}
	void PauseGame(){
		// The fight music toggles too, pausing as the popup opens and resuming as it closes.
		SoundManager.getInstange ().stopFightBgm();
		//通过弹窗来实现游戏暂停
		if (CameraUpdate.pause){
			// Instantiate names the copy after the prefab with a (Clone) suffix, which is the name
			// looked up here.
			Destroy(GameObject.Find ("PauseView(Clone)"));
			CameraUpdate.pause = false;
			Time.timeScale=1;
			GetComponent<tk2dSprite>().SetSprite("fightpause");
		}else{
			Instantiate (Resources.Load ("PauseView"));
			CameraUpdate.pause = true;
			Time.timeScale=0;
			GetComponent<tk2dSprite>().SetSprite("fightgoon");
		}
	}
	void DestroyParent(){
		GameObject zmWeb = GameObject.Find ("ZMView_new(Clone)");
		if (zmWeb != null) {
			zmWeb.GetComponent<ZMViewUpdate_new>().CheckHeroList();
		}
		//如果暂停的话要重置暂停状态
		if (CameraUpdate.pause) {
			CameraUpdate.pause = false;
			// TempDestroy's WaitForSeconds stalls while timeScale is 0.
			Time.timeScale = 1;
		}
		StartCoroutine(TempDestroy());
	}
	IEnumerator TempDestroy(){
		yield return new WaitForSeconds(0.03f);
		Destroy (transform.parent.gameObject);
	}
	IEnumerator Retry(){
		Time.timeScale = 1;
		CameraUpdate.pause = false;
		SoundManager.getInstange ().PlayBtn();
		while (Shadow.color.a<1){
			Shadow.color=new Color(0,0,0,Shadow.color.a+0.1f);
			yield return new WaitForSeconds(0.02f);
		}
		PlayerManager.LoadPlayerSave ();
		Application.LoadLevel ("FightScene");
	}
	/**
	 * 开启广告
	 */
	void openAd(){
		ADManager.openAD ();
	}
	void openStore(){
		ADManager.openStore ();
	}
}
