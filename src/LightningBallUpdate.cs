/*
 * Moves as MoveThis does, hurting each listed enemy it overlaps; hitList makes sure each enemy is
 * hurt only once.
 */
using UnityEngine;
using System.Collections.Generic;

//闪电球：向前移动，伤害碰到的怪物，每个怪物一次
public class LightningBallUpdate : MoveThis {
	
	public float hurt = 200f;
	private List<GameObject> hitList = new List<GameObject>();
	
	protected override void hit(){
		foreach (GameObject E in EnemyManager.EnemyList.ToArray()){
			if (!hitList.Contains(E) && isReach(E)){
				hitList.Add(E);
				E.GetComponent<EnemyUpdate>().getHurt(hurt,null);
			}
		}
	}
}
