/*
 * Fills frame id (counting from 1) with hero ZMHeroList[id-1], or shows an empty background with
 * its collider off when the list is shorter. Selecting a frame sends its hero to the
 * ZMViewUpdate_new three levels up, marks the parent as selected and resets HeroFrameBtn1 to 10
 * otherwise; frame 1 selects itself on refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZMHeroFrameUpdate : MonoBehaviour {

	public int id;
	
	private int heroId;
	private bool enable = false;
	
	void Start () {
		refresh();
	}
	
	public void refresh(){
		
		if(id <= ZMViewUpdate_new.ZMHeroList.Count){
			List<int> heroList = ZMViewUpdate_new.ZMHeroList;
			heroId = heroList[id-1];
			transform.GetComponent<tk2dSprite>().SetSprite(""+heroId);
			
			enable = true;
			if(id == 1){
				OnClick();
			}
		}else{
			transform.GetComponent<tk2dSprite>().SetSprite("heroFrameBg");
			transform.collider.enabled = false;
		}
	}
	
	
	void Update () {
	
	}
	
	void OnClick(){
	
		transform.parent.parent.parent.GetComponent<ZMViewUpdate_new>().setHeroInfo(heroId);
		
		ChangeSelect();
		
	}
	
	void ChangeSelect(){
		
		transform.parent.GetComponent<tk2dSprite>().SetSprite("heroFrameSelect");
		for(int i=1;i<10+1;i++){
			if(i != id){
				transform.parent.parent.FindChild("HeroFrameBtn"+i).GetComponent<tk2dSprite>().SetSprite("heroFrame");
			}
		}
		
	}
}
