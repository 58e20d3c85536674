/*
 * Turns a touch on this object's collider into a SendMessage call named by FunctionName, aimed at
 * the handlers below. These load scenes through LoadingScene, open views under the same parent,
 * toggle pause, add a hero and wipe saves.
 */
using UnityEngine;

public class UIBtnUpdate : MonoBehaviour {

	public string FunctionName;
	public int stageId;
	
	Ray ray;
 	RaycastHit hit;
	
	void Start () {
	
	}
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast (ray,out hit,100f)) {
					if(hit.collider.gameObject == transform.gameObject){
						// An empty FunctionName makes the button do nothing.
						if(FunctionName != string.Empty){
							SendMessage(FunctionName);	
						}
					}
				}
			}
		}
	}
	
	void Menu(){
		
		PlayerManager.LoadPlayerSave();
		
		// loadTo tells the loading scene where to go: 0 here, and 1 in Loading, after the stage id
		// is set.
		LoadingUpdate.loadTo = 0;
		Application.LoadLevel("LoadingScene");
		
	}
	
	void Loading(){
		
		LoadingUpdate.loadTo = 1;
		StageManager.getInstance().setStageId(stageId);
		Application.LoadLevel("LoadingScene");
		
	}
	
	void heroBtn(){
		
		GameObject go = Instantiate(Resources.Load("HeroView")) as GameObject;
		go.transform.parent = transform.parent;
		go.transform.localPosition = new Vector3(-0.188295f,0.07225442f,3.35f);
		
	}
	
	void PauseGame(){
		SoundManager.getInstange().stopFightBgm();
		// Toggles pause: the view is found by its clone name, and timeScale 0 freezes time-based
		// updates until the view is closed again.
		if(CameraUpdate.pause){
			Destroy(GameObject.Find("PauseView(Clone)"));
			CameraUpdate.pause = false;
			Time.timeScale = 1;
		}else{
			Instantiate(Resources.Load("PauseView"));
			CameraUpdate.pause = true;
			Time.timeScale = 0;
		}
		
	}
	
	void retry(){
		// The pause view left timeScale at 0.
		Time.timeScale = 1;
		Application.LoadLevel("LoadingScene");
	}
	
	void getHero(){
		Hero hero = new Hero(6,50);
		PlayerManager.HeroListAdd(hero);
	}
	
	void deleteSave(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		Debug.Log("deleteSave");
	}
	
	void openZMView(){
		
		GameObject go = Instantiate(Resources.Load("ZMView")) as GameObject;
		go.transform.parent = transform.parent;
		go.transform.localPosition = new Vector3(-0.188295f,0.07225442f,3.35f);
		
	}
	
	void openFuwen(){
		
		GameObject go = Instantiate(Resources.Load("FuwenView")) as GameObject;
		go.transform.parent = transform.parent;
		go.transform.localPosition = new Vector3(-0.188295f,0.07225442f,3.35f);
		
	}
	
	void BackToMenu(){
		// Clears the pause state first, because timeScale is global and CameraUpdate.pause is
		// static, so both survive the scene load.
		Time.timeScale = 1;
		CameraUpdate.pause = false;
		Application.LoadLevel("MenuScene");
	}
}
