/*
 * Builds the hire screen. Every hero id from 0 to 9 that the player does not own gets an
 * instantiated ZMInfoBtn button, laid out in a grid. The first remaining hero is preselected in
 * the detail labels and on the ZMBtn hire button. refreshZMView runs from Start and again after
 * each hire from ZMBtnUpdate.OnClick, and it rebuilds everything from PlayerManager's hero list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZMViewUpdate:MonoBehaviour {
	List<GameObject> ZMInfoBtnList=new List<GameObject>();
	private tk2dTextMesh Name;
	private tk2dTextMesh Level;
	private tk2dTextMesh Msg;
	private RoleUpdate HeroAnima;
	/// <summary>
	/// Static, so every instance shares one list. It is cleared and refilled on each refresh.
	/// </summary>
	private static List<int> ZMHeroList = new List<int>();

	void Start () {
        Name = transform.FindChild("Name").GetComponent<tk2dTextMesh>();
		Level = transform.FindChild("Level").GetComponent<tk2dTextMesh>();
		Msg = transform.FindChild("Msg").GetComponent<tk2dTextMesh>();
		HeroAnima = transform.FindChild("Hero").GetComponent<RoleUpdate>();
		refreshZMView ();
	}
	
	public void refreshZMView(){
		foreach (GameObject obj in ZMInfoBtnList)
        {
			// Buttons from the previous refresh are destroyed and forgotten before the new set is
			// made, so they do not pile up.
			Destroy(obj);
		}
		ZMInfoBtnList.Clear ();
		initZMHeroList ();
		int p = 0;
		bool isFirst = true;
		foreach (int i in ZMHeroList)
        {
		
				GameObject zmInfoBtn = (GameObject)GameObject.Instantiate(Resources.Load("ZMInfoBtn"));
				ZMInfoBtnList.Add(zmInfoBtn);
				zmInfoBtn.transform.parent = transform;
				ZMHeroInfoBtnUpdate info_update = zmInfoBtn.GetComponent<ZMHeroInfoBtnUpdate>();
				info_update.init(i);
				// Only the first remaining hero fills the details and the hire button. If every
				// hero is owned, no button is made and these are left unchanged.
				if(isFirst){
					setHeroInfo(i);
					transform.FindChild("ZMBtn").GetComponent<ZMBtnUpdate>().setHero(i);
					isFirst=false;
				}
				// Five buttons per row, 0.6 apart, starting at x = -1.21. For example, p=4 gives
				// 1.19 on the top row (y -0.31), and p=5 wraps to -1.21 on the second row (y
				// -0.8). With at most ten ids, two rows hold them all.
				if(p<5){
					zmInfoBtn.transform.localPosition = new Vector3(-1.21f + 0.6f * p, -0.31f, -2);
				}else{
					zmInfoBtn.transform.localPosition = new Vector3(-1.21f + 0.6f * (p-5), -0.8f, -2);
				}
				p++;
			
		}
	}

	/// <summary>
	/// Starts from ids 0 through 9 and removes each owned hero's id once. Owned ids outside that
	/// range match nothing and are ignored.
	/// </summary>
	private void initZMHeroList()
	{
		ZMHeroList.Clear ();
		for (int i = 0; i < 10; i++){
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

	// Update is called once per frame
	void Update () 
	{
		// Two or more touches at once close the whole view.
		if(Input.touchCount>1)
			Destroy(this.gameObject);
	}
	
	public void setHeroInfo(int heroId)
	{
        Name.text = "Name:hero" + heroId;
        Name.Commit();
		Level.text="Level:"+0;
        Level.Commit();
		Msg.text=Hero.getMsg(heroId);
		Msg.Commit();
		// RoleUpdate is told which hero to animate.
		HeroAnima.anima_id=heroId;
	}
	

}
