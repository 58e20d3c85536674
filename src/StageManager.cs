/*
 * Holds the stage tables and the current stage on one static instance. setStageId picks the stage,
 * getStageData hands back its wave row, and getStageExp and getGold derive the rewards from it.
 * win or lose shows the result popup and marks the fight over through CameraUpdate.isOver. win
 * also adds per-hero experience to PlayerPrefs, then gold and progress through PlayerManager. The
 * same stageId indexes stage one row lower than it indexes gold.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageManager : MonoBehaviour {
	/*stage 中数据含义
	 *第一位为关卡需要波次数-1
	 *剩余数字为每波中怪物数，-1为分割符
	 *0为怪0(没有), 1为怪1,2为怪2..........依此类推
	 * 请设置怪物数量时均匀分布，每五波一个精英怪，第十波一个Boss
	 */
	#region Stage Data
	private int stageId = 0;
	/// <summary>
	/// There is one row per stage, read by getStageData at stageId-1. Rows differ in length, and
	/// the later blocks repeat the same rows.
	/// </summary>
	private int[][] stage = {(new int[]{1,-1,1,1}),
		new int[]{1,1,2,-1,1,1,2},
		new int[]{1,2,2,1,-1,0,1,1,2,2,-1,3},
		new int[]{1,1,2,2,0,-1,2,1,1,2,1,-1,0,0,1,1,1},
		new int[]{1,1,2,0,1,-1,2,2,3,0,-1,1,1,3,2},
		new int[]{2,3,2,1,-1,1,2,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{1,1,2,1,2,-1,3,-1,1,3,2,1,3,-1,4,3,2,1,0},
		
		new int[]{7,7,1,2,-1,7,7,2,2,1,-1,7,3,7,2,2},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{3,3,4,2,-1,4,7,7,-1,3,3,4,2,2,-1,4,2,2,2},
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2},
		
		new int[]{7,7,-1,1,1,2,1,2,-1,2,7,7,2,0,-1,0,1,2,3,4,-1,3,4,3,0,0},
		new int[]{1,1,2,2,0,-1,4,-1,1,1,1,2,2,-1,0,0,1,1,2,1},
		new int[]{1,1,1,1,-1,2,2,2,4,-1,3,0,2,1,4,-1,5,7,7,2,2},
		new int[]{2,3,2,1,-1,3,1,1,2,-1,2,2,1,1,3},
		new int[]{2,2,1,-1,3,1,1,4,2,-1,1,1,1,1,1,1,-1,2,2,2,3,4},
		new int[]{7,7,2,0,0,-1,7,1,1,0,0,-1,3,0,0,2,2,0,-1,1,1,2,2,4,0},
		new int[]{3,3,7,7,2,-1,3,1,0,2,0,-1,7,7,3,4,0},
		new int[]{5,7,7,2,-1,3,7,7,0,2,-1,4,7,7,2,2,0,-1,3,4,5},
		new int[]{0,1,2,2,3,4,-1,2,2,2,2,5,-1,2,3,4,3,4,2},
		new int[]{1,1,2,2,0,-1,5,3,4,3,4,-1,3,2,2,4,1,-1,5,3,3,2,2},
		new int[]{1,1,-1,4,4,3,3,2,2,-1,2,2,-1,5,5,4,4,3,3,-1,1,5,4,3,3,3,-1,3,3,4,4,5,2,2}};

	/// <summary>
	/// Base gold for every stage of the map, 100 a stage, indexed by stageId directly. getGold scales
	/// it by the best hero gold bonus.
	/// </summary>
	private int[] gold = {100,200,300,400,500,600,700,800,900,1000,1100,1200,1300,1400,1500,1600,1700,1800,1900,2000,2100,2200,2300,2400,2500,2600,2700,2800,2900,3000,3100,3200,3300,3400,3500,3600,3700,3800,3900,4000,4100,4200,4300,4400,4500,4600,4700,4800,4900,5000,5100,5200,5300,5400,5500,5600,5700,5800,5900,6000,6100};
	#endregion
	/// <summary>
	/// The static instance is shared by every caller of getInstance, and stageId is kept on it
	/// between calls.
	/// </summary>
	private static StageManager mStageManager=new StageManager();
	#region 关卡信息
	//得到关卡经验(去掉大经验)
	public int getStageExp(){
		// Stage 3 gives 20 + 30 = 50 experience.
		return 20 + 10 * stageId;
	}
	public static StageManager getInstance(){
		return mStageManager;
	}
	public int[] getStageData (){
		//获取关卡Id减一，起始Id为0
		int stageId = this.stageId - 1;
		// Ids past the last row yield an empty array instead of an exception.
		if (stageId < stage.Length) {
			//根据指定的id获取关卡信息
			return stage[stageId];
		}
		return new int[0];
	}

	public int getEnemyStrength(){
		// The raw stage id is used as the strength value.
		return stageId;
	}
	//设置当前关卡ID
	public void setStageId(int id){
		stageId = id;
	}
	public int getStageId(){
		return stageId;
	}
	//得到关卡金币
	public int getGold(){
		// Because max starts at 0, a negative FGold never lowers the reward, and an empty or
		// all-null list leaves the base gold.
		float max=0;
		foreach (GameObject temp in RoleManager.getRoleList()) {
			if (temp == null) {
				continue;
			}
			// FGold works as a fraction of the base: 0.5 adds half again.
			float maxGold=temp.GetComponent<RoleUpdate>().hero.FGold;
			if(maxGold>max){
				max=maxGold;
			}
		}
		// stageId 3 with a best FGold of 0.5 gives (int)(400 * 1.5) = 600.
		return (int)(gold [stageId]*(1+max));
	}
	#endregion
	#region 胜利
	public void win(){
		GameObject winView=Instantiate (Resources.Load ("WinView"))as GameObject;
		// The popup takes Panel's world position unchanged.
		winView.transform.position = GameObject.Find("Panel").transform.position;
		// The fight is marked over before any rewards are written.
		CameraUpdate.isOver=true;
		List<GameObject> roles =  RoleManager.getRoleList ();
		int roleLength = 0;
		foreach (GameObject rolePre in roles) {
			//容易发生空指针异常，在此做一个空判断
			if (rolePre == null) {
				continue;
			}
			// sort selects the heroExp key that this hero's experience is added to.
			int sort = rolePre.GetComponent<RoleUpdate>().sort;
			float exp = rolePre.GetComponent<RoleUpdate>().hero.FExp;
			// The share uses integer division, so 50 over 2 heroes is 25. With 100 saved and FExp
			// 0.2 the result is 100 + (int)(1.2 * 25) = 130. The bonus raises only the share. The
			// divisor counts every list entry, skipped nulls included.
			PlayerPrefs.SetInt ("heroExp"+sort,PlayerPrefs.GetInt("heroExp"+sort)+(int)((1+exp)*(getStageExp()/RoleManager.getRoleList().Count)));
		}
		//增加关卡金币
		PlayerManager.AddGold (getGold ());  
		//保存关卡
		PlayerManager.SaveProcess (stageId);
		// Persists the PlayerPrefs changes above before LoadPlayerSave runs.
		PlayerPrefs.Save ();
		PlayerManager.LoadPlayerSave ();
	}
	#endregion
	#region 失败
	/// <summary>
	/// Unlike win, this writes no rewards or progress; it only shows LoseView and sets isOver.
	/// </summary>
	public void lose(){
		GameObject loseView=Instantiate (Resources.Load ("LoseView"))as GameObject;
		// The popup is offset 4 units toward negative z from Panel, while win's popup sits at
		// Panel's position.
		loseView.transform.position = GameObject.Find("Panel").transform.position+new Vector3(0,0,-4);
		CameraUpdate.isOver=true;
	}
	#endregion
}
