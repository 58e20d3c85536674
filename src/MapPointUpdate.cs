/*
 * Turns one stage marker on the map into a two-tap button. The first tap selects it and moves the
 * shared selection marker there, and a second tap fades the screen to black and loads the stage.
 * Saved progress decides its look and whether it takes touches.
 */
using UnityEngine;
using System.Collections;

public class MapPointUpdate : MonoBehaviour {

	
	
	public int stageId = 1;
	
	
	private bool isSelect = false;
	
	private SelectUpdate mSelect;
	
	tk2dSprite Shadow;
	
	// Use this for initialization
	void Start () {
		
		Shadow = GameObject.Find("Shadow").GetComponent<tk2dSprite>();
		
		// With progress 3, stages 1 to 3 show as complete, stage 4 is the one to fight, and later
		// stages are locked with no collider.
		if(PlayerManager.getProcess() > stageId-1)
		{
			transform.collider.enabled = true;
			transform.GetComponent<tk2dSprite>().SetSprite("point_complete");
		}else if(PlayerManager.getProcess() == stageId-1){
			transform.collider.enabled = true;
			transform.GetComponent<tk2dSprite>().SetSprite("point_fight");
		}else{
			transform.collider.enabled = false;
			transform.GetComponent<tk2dSprite>().SetSprite("point_lock");
		}
		
		mSelect = GameObject.Find("Select").GetComponent<SelectUpdate>();
	}
	
	void OnClick(){
		SoundManager.getInstange().PlayBtn();
		
		if(isSelect)
		{
			StartCoroutine(GoToFight());
		}else{
			// Clears every sibling's selection, so a second tap only counts on the point selected
			// last.
			foreach (MapPointUpdate m in transform.parent.GetComponentsInChildren<MapPointUpdate>())
			{
				m.SelectFalse();
			}
			isSelect = true;
			mSelect.setPos(transform.localPosition);
			mSelect.isScaleUp(false);
		}
	}
	
	
	IEnumerator GoToFight()
	{
		// WaitForSeconds follows timeScale, so a paused game would stall the fade. Alpha then
		// rises by 0.1 every 0.02 s, about ten steps.
		Time.timeScale = 1f;
		mSelect.isScaleUp(true);
		SoundManager.getInstange().PlayBtn();
		
		while(Shadow.color.a < 1f)
		{
			Shadow.color = new Color(0,0,0,Shadow.color.a+0.1f);
			yield return new WaitForSeconds(0.02F); 
		}
		
		LoadingUpdate.loadTo = 1;
		StageManager.getInstance().setStageId(stageId);
		Application.LoadLevel("LoadingScene");
		

		mSelect.isScaleUp(false);
	}
	
	public void SelectFalse(){
		isSelect = false;
	}
	public void SelectTrue(){
		isSelect = true;
	}
	
	
	private Ray ray;
	private RaycastHit hit;
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began){
				
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
             			 if(Physics.Raycast(ray,out hit,100))
				 {
					if (hit.collider.gameObject ==  this.transform.gameObject)
					{	
						
						
						OnClick();
					}
				 }
			}
		}
		
		
	}
		
}
