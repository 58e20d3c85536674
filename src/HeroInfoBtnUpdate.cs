/*
 * Labels one owned hero's button with its id, level and team state. On a touch it makes that hero
 * current in the parent HeroViewUpdate and hands it to the team and dismiss buttons. init must run
 * before Start, because Changetext reads the hero.
 */
using UnityEngine;

public class HeroInfoBtnUpdate : MonoBehaviour {

	
	private Hero hero;
	private tk2dTextMesh text;
	private TeamBtnUpdate teamBtn;
	private ExitTeamBtnUpdate exitTeamBtn;
	private Ray ray;
	private RaycastHit hit;
	
	
	
	// Use this for initialization
	void Start () {
		text = transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>();
		teamBtn = transform.parent.FindChild("TeamBtn").GetComponent<TeamBtnUpdate>();
		exitTeamBtn = transform.parent.FindChild("ExitTeamBtn").GetComponent<ExitTeamBtnUpdate>();
		Changetext();
	}
	
	public void OnClick(){
		transform.parent.GetComponent<HeroViewUpdate>().setHeroInfo(hero.sort);
		Changetext();
		teamBtn.setHero(hero);
		exitTeamBtn.setHero(hero);
	}
	
	public void init(Hero hero){
		this.hero = hero;
		Debug.Log(hero.sort+"");
	}
	
	/// <summary>
	/// Only the button holding the removed sort reacts. It selects the first sibling that holds
	/// another hero, if there is one, and then destroys itself.
	/// </summary>
	public void RemoveHero(int sort){
		if(hero.sort == sort)
		{
			foreach (HeroInfoBtnUpdate h in transform.parent.GetComponentsInChildren<HeroInfoBtnUpdate>())
			{
				if(h.getHeroSort() != sort){
					h.OnClick();
					break;
				}
			}
			Destroy(this.gameObject);
		}
	}
	
	public int getHeroSort(){
		return hero.sort;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.touchCount>0){
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began){
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
             			 if(Physics.Raycast(ray,out hit,100))
				 {
					// Only a touch whose ray hits this object first triggers the click.
					if (hit.collider.gameObject ==  this.transform.gameObject)
					{	
						OnClick();
					}
				 }
			}
		}
		
		
		
	}
	
	public void Changetext()
	{
		if(PlayerManager.inTeam(hero.sort)){
			text.text = "hero"+hero.id+" Lv"+hero.level+" InTeam";
		}else{
			text.text = "hero"+hero.id+" Lv"+hero.level;
		}
		text.Commit();
	}
}
