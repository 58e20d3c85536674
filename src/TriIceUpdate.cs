/*
 * Moves as MoveThis does, freezing each overlapped enemy that is not already frozen.
 */
using UnityEngine;

//冰：向前移动，冻住碰到的怪物
public class TriIceUpdate : MoveThis {
	
	protected override void hit(){
		foreach (GameObject E in EnemyManager.EnemyList){
			EnemyUpdate em = E.GetComponent<EnemyUpdate>();
			if (!em.isFreeze && isReach(E)){
				em.getFreeze(isRight);
			}
		}
	}
}
