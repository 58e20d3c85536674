/*
 * Moves as MoveThis does, knocking back and hurting each listed hero it overlaps once; the
 * knockback follows this object's own isRight.
 */
using UnityEngine;
using System.Collections.Generic;

//闪电：向前移动，击飞并伤害碰到的英雄，每个英雄一次
public class LightningUpdate : MoveThis {
	
	public float hurt = 200f;
	private List<GameObject> hitList = new List<GameObject>();
	
	protected override void hit(){
		foreach (GameObject R in RoleManager.getRoleList().ToArray()){
			if (!hitList.Contains(R) && isReach(R)){
				hitList.Add(R);
				R.GetComponent<RoleUpdate>().getKnockFly(30,isRight);
				R.GetComponent<RoleUpdate>().getHurt(hurt,null);
			}
		}
	}
}
