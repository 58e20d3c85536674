using UnityEngine;
using System.Collections.Generic;

//战斗中的英雄列表
public class RoleManager {
	
	private static List<GameObject> roleList = new List<GameObject>();
	
	public static void initRoleList(){
		roleList.Clear();
	}
	
	public static void add(GameObject role){
		roleList.Add(role);
	}
	
	public static List<GameObject> getRoleList(){
		return roleList;
	}
	
	/// <summary>
	/// 100 exp a level; the fraction is the progress to the next, so 340 exp gives 3.4.
	/// </summary>
	public static float getLv(int exp){
		return exp/100f;
	}
}
