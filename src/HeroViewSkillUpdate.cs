/*
 * Shows skill icon num of a hero, or a lock icon.
 */
using UnityEngine;

public class HeroViewSkillUpdate : MonoBehaviour {

	public int num;
	
	private int skillid;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setSkillIcon(int heroSort){
		Hero hero = PlayerManager.getHero(heroSort);
		int[] skillList = hero.skillType;
		if(num >= skillList.Length){
			transform.GetComponent<tk2dSprite>().SetSprite("skill_lock");
			return ;
		}
		skillid = skillList[num];
		// Skill slot num unlocks at level num*5, so slot 2 needs level 10.
		if(num*5 <= hero.level){
			transform.GetComponent<tk2dSprite>().SetSprite(""+skillid);
		}else{
			transform.GetComponent<tk2dSprite>().SetSprite("skill_lock");
		}
	}
}
