using UnityEngine;

public class HeroViewUpdate : MonoBehaviour {

	private tk2dTextMesh Level;
	
	private RoleUpdate HeroAnima;

	private GUIText Msg;
	
	
	//当前选择的角色
	private Hero hero;
	
	// Use this for initialization
	void Awake () 
	{	
		// Awake, so the save is loaded and the parts are found before any portrait button's Start
		// asks for heroes through setHeroInfo.
		PlayerManager.LoadPlayerSave();
		
		Level = transform.FindChild("Level").GetComponent<tk2dTextMesh>();
		
		Msg = transform.FindChild("Msg").GetComponent<GUIText>();
		
		HeroAnima = transform.FindChild("Hero").GetComponent<RoleUpdate>();
		
		// One info button per owned hero, six to a row, for the team and dismiss buttons.
		int p = 0;
		foreach(Hero h in PlayerManager.getHeroList())
		{
			GameObject infoBtn = Instantiate(Resources.Load("HeroInfoBtn")) as GameObject;
			infoBtn.transform.parent = transform;
			infoBtn.transform.localPosition = new Vector3(-1.21f + 0.5f * (p % 6), -1.2f - 0.3f * (p / 6), -2);
			infoBtn.GetComponent<HeroInfoBtnUpdate>().init(h);
			p++;
		}
	}
	
	// Update is called once per frame
	void Update (){
		
	}
	
	//获得角色信息
	public void setHeroInfo(int sort){
		
		foreach(Hero h in PlayerManager.getHeroList())
		{
			if(h.sort == sort)
			{
				
				
				// The join button sprite shows the action available: exit if in the team, join
				// otherwise.
				if(PlayerManager.inTeam(sort))
				{
					GameObject.Find("UI_BtnJoin").transform.FindChild("Sprite").GetComponent<tk2dSprite>().SetSprite("cn_exit");
				}else{
					GameObject.Find("UI_BtnJoin").transform.FindChild("Sprite").GetComponent<tk2dSprite>().SetSprite("cn_join");
				}
				
				
				Hero thero = h;
				Level.text = "Level:"+thero.level;
				Level.Commit();
				HeroAnima.anima_id = thero.id;
				hero = thero;
				
				Msg.text = Hero.getMsg(thero.id);
				
				
				//设置Skill的信息
				foreach( HeroViewSkillUpdate sk in transform.GetComponentsInChildren<HeroViewSkillUpdate>() )
				{
					sk.setSkillIcon(hero.sort);
				}
				
				break;
			}
		}
	}
	
	//加入,退出战斗队列
	public void join(){
		SoundManager.getInstange().PlayBtn();
		if(!PlayerManager.inTeam(hero.sort))
		{
			// At most four heroes: joining is refused when the count is already above 3.
			if(PlayerManager.getTeamCount() > 3 ){
				ShowInfoManager.getInstance().ShowMsg("TEAM IS FULL!");
				return;
			}
			
			
			PlayerManager.TeamListAdd(hero.sort);
			GameObject.Find("UI_BtnJoin").transform.FindChild("Sprite").GetComponent<tk2dSprite>().SetSprite("cn_exit");
		}else{
			// Leaving is refused when it would empty the team.
			if(PlayerManager.getTeamCount() < 2 ){
				ShowInfoManager.getInstance().ShowMsg("TEAM MUST HAVE ONE HERO!");
				return;
			}

			PlayerManager.TeamListDel(hero.sort);
			GameObject.Find("UI_BtnJoin").transform.FindChild("Sprite").GetComponent<tk2dSprite>().SetSprite("cn_join");
		}
		
		// Every portrait's team flag is refreshed since membership changed.
		foreach(HeroFrameBtnUpdate h in transform.GetComponentsInChildren<HeroFrameBtnUpdate>())
		{
			h.ChangeTeamFlag();
		}
		
	}
	
	//关闭界面
	public void exit(){
		SoundManager.getInstange().PlayBtn();
		Destroy(this.gameObject);
	}
	

}
