/*
 * Holds static map bounds and the row of skill buttons for a hero. ResetSkillBtn rebuilds the row
 * through ClearSkillBtn, which also loads the SkillBtn prefab that btnobj must hold before any
 * button is made.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIManager : MonoBehaviour {

	public static float MapLeft = -1.65f;
	public static float MapRight = 1.65f;
	public static float MapUp = 1;
	public static float MapDown = 0.1f;
	
    public static UIManager mUIManager = new UIManager();
	public static UIManager getInstantiate(){return mUIManager;}
	
	public static Object btnobj;
	
	public static List<GameObject> SkillBtn = new List<GameObject>();
	public static void ResetSkillBtn(int[] skill,GameObject hero){
		
		ClearSkillBtn();
		// Slot i sits at x = 0.5 + 0.35i, and skill 0 leaves the slot empty, so {3,0,7} places
		// buttons at 0.5 and 1.2, each told its slot index.
		for(int i=0;i<skill.Length;i++){
			if(skill[i] != 0){
				GameObject go = Instantiate(btnobj,new Vector3(0.5f+i*0.35f,1.75f,0),Quaternion.identity) as GameObject;
				go.GetComponent<SkillBtnUpdate>().init(skill[i],i);
				
				go.transform.FindChild("icon").GetComponent<tk2dSprite>().SetSprite(skill[i]+"");
				
				go.GetComponent<SkillBtnUpdate>().hero = hero;
				SkillBtn.Add(go);
			}
		}
	}
	public static void ClearSkillBtn(){
		
		btnobj = Resources.Load("SkillBtn");
		foreach(GameObject go in SkillBtn){
			Destroy(go);
		}
		SkillBtn.Clear();
	}
	
	public static GameObject SkillRole;
}
