/*
 * Animates one hero's card on the win view: it grows in, then runs the experience bar from the old
 * level to the new one. Each level crossed plays a sound and shows a fading level label. When
 * finished cards reach the team count, WinViewUpdate moves to step 1, which sets isDestroy; the
 * card then waits 30 frames and shrinks away.
 */
using UnityEngine;

public class WinViewHeroBtnUpdate : MonoBehaviour {

	private int CurrExp;
	private int AddExp;
	private int OExp;
	private float Olv;
	private float CurrLv;
	
	public Transform exp;
	private bool isRun = false;
	private tk2dTextMesh level;
	
	public bool isDestroy = false;
	
	/// <summary>
	/// Static; WinViewUpdate.Start resets it with the step for each win.
	/// </summary>
	public static int FinishCount = 0;
	
	private int DestroyTime = 30;
	
	void Start () {
		level = transform.FindChild("lv").GetComponent<tk2dTextMesh>();
		transform.localScale = new Vector3(0.01f,0.01f,0.01f);
	}
	void Update () {
		
		// Grows by 0.03 per frame from 0.01, passing 0.604 after 20 frames.
		if(transform.localScale.x<0.604f && !isDestroy){
			transform.localScale += new Vector3(0.03f,0.03f,0.03f);
		}else{
		
			if(isRun){
				if(CurrLv-Olv<=0.01f){
					isRun = false;
					
					FinishCount++;
					
					if(FinishCount>=PlayerManager.getTeamCount()){
						WinViewUpdate.step=1;
					}
				}else{
					// The level is the integer part and the bar fill is the fraction, so Olv 3.4
					// shows a 0.4 bar; Olv rises by 0.01 per frame.
					int lv = (int)Olv;
					float lvexp = Olv-(int)Olv;
					
					exp.localScale = new Vector3(lvexp,1,1);
					Olv += 0.01f;
					
					
					if(lv<(int)Olv){//升级铃声
						levelup();
					}
					
				}
			}
		}
		
		if(level.color.a>0){
			level.color = new Color(1,1,1,level.color.a-0.01f);
			level.transform.localPosition += new Vector3(0,0.01f,0);
			level.Commit();
		}
		
		
		if(isDestroy){
			if(DestroyTime>0){
				DestroyTime--;
				return;
			}
			
			if(transform.localScale.x>0){
				transform.localScale -= new Vector3(0.03f,0.03f,0.03f);
			}else{
				Destroy(gameObject);
			}
		}
	}
	
	
	public void init(Hero hero){
		transform.FindChild("HeroIcon").GetComponent<tk2dSprite>().SetSprite(""+hero.id);
		
		float rate = hero.FExp;
		// Stage experience is split evenly among all roles and raised by FExp: 100 experience, 2
		// roles and FExp 0.5 give 75.
		AddExp = (int)((1+rate)*StageManager.getInstance().getStageExp()/RoleManager.getRoleList().Count);
		CurrExp = hero.exp+AddExp;
		OExp = hero.exp;
		
		Olv = RoleManager.getLv(OExp);
		CurrLv = RoleManager.getLv(CurrExp);
		isRun = true;
	}
	
	private void levelup(){
		SoundManager.getInstange().PlayLevelup();
		int lv = (int)Olv;
		level.text = "lv"+lv;
		level.transform.localPosition = new Vector3(-0.2665555f,-0.310982f,-2);
		level.color = new Color(1,1,1,1);
		level.Commit();
	}
}
