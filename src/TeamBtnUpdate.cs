/*
 * Toggles a hero's team membership when this button's collider is touched, then relabels the
 * button and refreshes every HeroInfoBtnUpdate under the same parent. setHero must run before any
 * touch, since both paths read hero.sort.
 */
using UnityEngine;

public class TeamBtnUpdate : MonoBehaviour {
	
	private Hero hero;
	
	private tk2dTextMesh text;
	
	Ray ray;
 	RaycastHit hit;
	void Start () {
		text = transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>();
	}
	
	void OnClick(){
		if(PlayerManager.inTeam(hero.sort)){//如果已经在队伍中
			// Leaving is refused while the team has fewer than 2 members, so it never empties;
			// joining is refused once the count is above 3.
			if(PlayerManager.getTeamCount()<2){
				return;
			}
			foreach(int i in PlayerManager.getTeamList()){
				if(i == hero.sort){
					PlayerManager.TeamListDel(i);
					break;
				}
			}
		}else{
			if(PlayerManager.getTeamCount()>3){
				return;
			}
			PlayerManager.TeamListAdd(hero.sort);
		}
		changeText();
		foreach(HeroInfoBtnUpdate temp in transform.parent.GetComponentsInChildren<HeroInfoBtnUpdate>()){
			temp.Changetext();
		}
		
	}
	
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast (ray,out hit,100f)) {
					if(hit.collider.gameObject == transform.gameObject){
						OnClick();
					}
				}
			}
		}
	}
	
	public void changeText(){
		
		if(PlayerManager.inTeam(hero.sort)){//如果已经在队伍中
			text.text = "ExitTeam";
		}else{
			text.text = "JoinTeam";
		}
		text.Commit();
	}
	
	public void setHero(Hero hero){
		this.hero = hero;
		changeText();
	}
}
