/*
 * Shows one hero skill as a button whose shadow shrinks with the remaining cooldown; using it
 * starts the cooldown, spawns an effect and tells the hero's RoleUpdate which skill to show.
 */
using UnityEngine;

public class SkillBtnUpdate : MonoBehaviour {

    public int skillId;
	private int roleSkillId;//角色的第幾個技能
	
	private Object skillobj;
	
	Transform shadow;
	
	RoleUpdate mRole;
	int showSkillTime = 0;
	
	int initScale = 10;
	void Start () {
		initScale = 10;
		
		
		shadow = transform.FindChild("shadow");
		mRole = hero.GetComponent<RoleUpdate>();
	}
	void Update () {
		
		// The shadow's height is remaining cooldown over the maximum, so 30 of 60 gives 0.5.
		shadow.localScale = new Vector3(1,mRole.SkillCDTime[roleSkillId]*1.0f/mRole.SkillCDTimeMax[roleSkillId],1);
		
		if(initScale>0){
			// Pop-in over ten frames: the scale goes from 0.5 to 0.95 and then stays there.
			transform.localScale = new Vector3(1-initScale/20.0f,1-initScale/20.0f,1-initScale/20.0f);
			initScale--;
		}
	}
	public GameObject hero;
	
	public void skill(){
		
		
		if(mRole.SkillCDTime[roleSkillId] > 0){return;}
		
		
		
		mRole.SkillCDTime[roleSkillId] = mRole.SkillCDTimeMax[roleSkillId];
		
		
		GameObject go = Instantiate(Resources.Load("SkillEffect")) as GameObject;
		go.transform.position = hero.transform.position;
		CameraUpdate.SkillEffect();
		
		showSkill();
	}
	
	public void init(int type,int id){
		skillId = type;//技能的id
		roleSkillId = id;//角色的第幾個技能
	}
	
	public void showSkill(){
		hero.GetComponent<RoleUpdate>().setSkill(skillId);
	}
}
