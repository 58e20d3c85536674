/*
 * Fills one portrait frame of the hero screen with the owned hero in slot id, counting from 1. It
 * shows a team marker and highlights the frame when tapped. Slots past the hero count turn off
 * their collider and stay inert.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroFrameBtnUpdate : MonoBehaviour {
	
	public int id;
	
	private Hero hero;
	private tk2dSprite teamFlag;
	/// <summary>
	/// Set only for filled slots. Empty slots have no hero or flag, so ChangeTeamFlag returns early
	/// for them.
	/// </summary>
	private bool enable;
	

	// Use this for initialization
	void Start () {
		
		
		if(id <= PlayerManager.getHeroListCount())
		{	
			teamFlag = transform.parent.FindChild("teamflag").GetComponent<tk2dSprite>();
			List<Hero> lh = PlayerManager.getHeroList();
			hero = lh[id-1];
			
			transform.GetComponent<tk2dSprite>().SetSprite(""+ hero.id);
			
			
			enable = true;
			ChangeTeamFlag();
			if(id == 1)OnClick();
		}else{
			transform.collider.enabled = false;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//调用HeroView 更新数据
	private void OnClick()
	{
		transform.parent.parent.parent.GetComponent<HeroViewUpdate>().setHeroInfo(hero.sort);
		ChangeSelect();
	}
	
	private void ChangeSelect()
	{
		transform.parent.GetComponent<tk2dSprite>().SetSprite("heroFrameSelect");
		for(int i = 1; i < 11 ; i++)
		{
			if(i!=id)
				transform.parent.parent.FindChild("HeroFrameBtn"+i).GetComponent<tk2dSprite>().SetSprite("heroFrame");
		}
	}
	
	//更改头像右下角的标志
	public void ChangeTeamFlag(){
		if(!enable)return;
		if(PlayerManager.inTeam(hero.sort))
		{
			
			teamFlag.color = new Color(1f,1f,1f,1f);
		}else{
			
			teamFlag.color = new Color(1f,1f,1f,0f);
		}
		 
	}
}
