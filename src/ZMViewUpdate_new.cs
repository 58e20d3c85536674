/*
 * A hire screen built from child frames. Awake fills the static ZMHeroList with ids 0 through 11
 * that the player does not yet own, and caches the labels and hero animation. setHeroInfo selects
 * a hero and shows its level, greeting and price. join charges gold, or requires an ad for heroes
 * 10 and 11, then adds the hero to PlayerManager. After that it rebuilds the list, calls refresh
 * on every ZMHeroFrameUpdate child and runs CheckHeroList. CheckHeroList clears the view once
 * nobody is left and always updates the gold label.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZMViewUpdate_new:MonoBehaviour {
    /// <summary>
    /// Public and static, so it is shared and readable from other code. It is rebuilt in Awake and
    /// after each successful join.
    /// </summary>
    public static List<int> ZMHeroList = new List<int>();
    private tk2dTextMesh Level;
    private tk2dTextMesh gold;
    private tk2dTextMesh Price;
    private GUIText Msg;
    private RoleUpdate HeroAnima;
	/// <summary>
	/// The currently selected hero. join charges for and hires this one.
	/// </summary>
	private int heroId;
	void Awake()
	{
		initZMHeroList ();
		// Found here, before any frame's Start calls setHeroInfo.
		Level = transform.FindChild("Level").GetComponent<tk2dTextMesh>();
		Msg = transform.FindChild("Msg").GetComponent<GUIText>();
		Price = transform.FindChild("Price").GetComponent<tk2dTextMesh>();
		gold = transform.FindChild("Gold").GetComponent<tk2dTextMesh>();
		HeroAnima = transform.FindChild("hero").GetComponent<RoleUpdate>();
    }
	

    void Start() {
		
        CheckHeroList();
    }
	void Update(){
		
	}
	public void setHeroInfo(int heroId) {
		
		    Level.text = "Level:"+0;
			Level.Commit();
			HeroAnima.anima_id = heroId;
			this.heroId=heroId;
		string msg=string.Empty;

		switch(heroId){
		case 0:
			msg="我可是唯一的妹子~";
			break;
		case 1:
			msg="好冷.";
			break;
		case 2:
			msg="百步穿杨！中！！";
			break;
		case 3:
			msg="我不是蝙蝠侠。";
			break;
		case 4:
			msg="A Da Da !!";
			break;
		case 5:
			msg="我感觉我很厉害。";
			break;
		case 6:
			msg="i love my foot";
			break;
		case 7:
			msg="Bong~~";
			break;
		case 8:
			msg="很久以前，我只是个NPC。";
			break;
		case 9:
			msg="sorry,i dont want to say anything";
			break;
		case 10:
			msg="男巫我米托付.";
			break;
		case 11:
			msg="Im so coooooool~";
			break;
		case 12:
			msg="HeHe..";
			break;
		}
		Msg.text=msg;
		//修改问候语
		Msg.text=Hero.getMsg(heroId);
		//广告英雄
		if(heroId==10||heroId==11){
			// Heroes 10 and 11 show a price of 0, because join takes no gold for them.
			Price.text="Price:"+0;
			Price.Commit();
		}else{
			// For example, hero 3 is listed at (3+1)*200 = 800.
			Price.text="Price:"+(heroId+1)*200;
			Price.Commit();
		}
		
    }

    public void join() {
		SoundManager.getInstange().PlayBtn();
		// Paid path. With 150 gold, hero 0 (price 200) shows the message and returns with nothing
		// changed. Gold is deducted only after the check passes.
		if(heroId!=10&&heroId!=11){
			int price = (heroId + 1) * 200;
			if(PlayerManager.getGold()<price){
				ShowInfoManager.getInstance().ShowMsg("YOU NEED MORE MONEY!");
				return;
			}
			PlayerManager.AddGold(-1*price);
		}else{
			// Heroes 10 and 11 are hired only when ADManager.isAD is true. Otherwise the greeting
			// is cleared, the ad view opens and join returns without hiring.
			if(!ADManager.isAD){
				Msg.text=string.Empty;
				ADManager.openADView();
				return;
			}
		}

		
        Hero hero = new Hero(heroId, 0);
        PlayerManager.HeroListAdd(hero);
		// The list is rebuilt before the frames refresh, so they already see the newly hired hero
		// removed.
		initZMHeroList();
		foreach(ZMHeroFrameUpdate zm in transform.GetComponentsInChildren<ZMHeroFrameUpdate>()){
			zm.refresh();
		}
        CheckHeroList();
		
		
    }
    
    /// <summary>
    /// Checking HeroAnima for null stops the hero and level objects from being destroyed a second
    /// time on a later call.
    /// </summary>
    public void CheckHeroList() {
        // With nobody left to hire, the hero and level objects are removed, once, and the join
        // button stops taking hits. The gold label is updated either way.
        if (ZMHeroList.Count == 0 && HeroAnima != null) {
            Destroy(transform.FindChild("hero").gameObject);
            Destroy(transform.FindChild("Level").gameObject);
            Msg.text = "No One In Here";
            transform.FindChild("UI_BtnJoin").collider.enabled = false;
        }
        gold.text = "GOLD:"+PlayerManager.getGold();
        gold.Commit();
    }

    public void exit() {
		SoundManager.getInstange ().PlayBtn ();
		// Closes the whole hire screen after the button sound.
		Destroy(this.gameObject);
    }

	private void initZMHeroList()
	{
		// Same filtering as the other view, but over ids 0 through 11.
		ZMHeroList.Clear ();
		for (int i = 0; i < 12; i++){
			ZMHeroList.Add(i);
		}
		foreach(Hero h in PlayerManager.getHeroList()){
			for(int i=0;i<ZMHeroList.Count;i++){
				if(h.id==ZMHeroList[i]){
					ZMHeroList.RemoveAt(i);
					break;
				}
			}
		}
	}
}
