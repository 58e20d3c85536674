/*
 * Plays the stage-win sequence as a step machine run from Update, waiting five frames between
 * ticks while SleepEnable is set. Step 0 spawns one hero card per team slot, and the cards move
 * step to 1 once all of them finish. Then the cards are dismissed one per frame, the gold panel
 * grows and shrinks, and the rune panel grows in before the view idles at step 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinViewUpdate : MonoBehaviour {
	
	private List<int> teamList;
	
	private int teamList_i;
	
	private int List_i;
	
	private List<GameObject> HeroBtnList = new List<GameObject>();
	
	public static int step = 0;
	
	private bool SleepEnable = true;
	private int SleepTime;
	
	public Transform GoldTrans;
	
	int GoldSleep = 0;
		
	void Start () {
		
		SoundManager.getInstange().stopFightBgm();
		{//隐藏暂停游戏
			GameObject Pause = GameObject.Find("BtnPause");
			if(Pause != null){
				Destroy(Pause);
			}
			GameObject Pause2 = GameObject.Find("PauseView");
			if(Pause2 != null){
				Destroy(Pause2);
			}
		}
		
		SoundManager.getInstange().PlayStageWin();
		
		// step and FinishCount are static, so each win view resets them before any card is made.
		step = 0;
		WinViewHeroBtnUpdate.FinishCount = 0;
		
		HeroBtnList.Clear();
		
		teamList = PlayerManager.getTeamList();
		
		tk2dTextMesh goldText = transform.FindChild("Gold").GetComponent<tk2dTextMesh>();
		goldText.text = "Get "+StageManager.getInstance().getGold()+" Gold &";
		goldText.Commit();
		
		GoldTrans.localScale = Vector3.zero;
		
		FuwenTrans.localScale = Vector3.zero;
		tk2dSprite fuwenBtn = transform.FindChild("Fuwen").FindChild("FuwenIcon").GetComponent<tk2dSprite>();
		
		// The reward rune's level is stage id / 5 + 1 in integer math, so stage 12 gives 3, and
		// the returned id names the icon sprite.
		fuwenBtn.SetSprite(""+FuwenManager.getInstance().AddFuwen(StageManager.getInstance().getStageId()/5+1,0));
	}
	
	
	
	public Transform FuwenTrans;
	
	void Update () {
		if(SleepTime < 5 && SleepEnable){
			SleepTime++;
			return;
		}
		SleepTime = 0;
		
		
		if(step == 0){
			
			if(teamList_i<teamList.Count){
				int sort = teamList[teamList_i];
				
				// A -1 entry is an empty team slot; it is skipped, but the x offset still uses the
				// slot index, so cards keep their positions.
				if(sort == -1){
					teamList_i++;
					return;//当做有英雄出战进入下一个循环的判断
				}
				
				GameObject go = Instantiate(Resources.Load("WinViewHeroBtn"),this.transform.position+new Vector3(-0.8830101f+teamList_i*0.5f,-0.09294891f,0),Quaternion.identity) as GameObject;
				HeroBtnList.Add(go);
				Hero temp = PlayerManager.getHero(sort);
				go.GetComponent<WinViewHeroBtnUpdate>().init(temp);
				teamList_i++;
			}
		}else if(step == 1){
			SleepEnable = false;
			
			if(List_i<HeroBtnList.Count){
				HeroBtnList[List_i].GetComponent<WinViewHeroBtnUpdate>().isDestroy = true;
				List_i++;
				return;	
			}else{
				step = 2;
				SleepEnable = true;
			}
			
		}else if(step == 2){
			SleepEnable = false;
			// Grows by 0.06 per frame up to 2.17 and stays at least 50 frames before step 3
			// shrinks it.
			if(GoldTrans.localScale.x<2.17f || GoldSleep<50){
				if(GoldTrans.localScale.x<2.17f){
					GoldTrans.localScale += new Vector3(0.03f,0.03f,0.03f)*2;
				}
				GoldSleep++;
				
				return;	
			}else{
				step = 3;
				SleepEnable = true;
			}
			
		}else if(step == 3){
			SleepEnable = false;
			if(GoldTrans.localScale.x>0){
				GoldTrans.localScale -= new Vector3(0.03f,0.03f,0.03f)*2;
				return;	
			}else{
				step = 4;
				SleepEnable = true;
			}
		}else if(step == 4){
			SleepEnable = false;
			if(FuwenTrans.localScale.x<0.604941f){
				FuwenTrans.localScale += new Vector3(0.03f,0.03f,0.03f);
				return;	
			}else{
				step = 5;
				SleepEnable = true;
			}
		}else if(step == 5){		
			
			return;
		}
		
	}
}
