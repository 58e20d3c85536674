/*
 * A shared static list of battle enemies, emptied by initEnemyList.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗中的怪物列表
public class EnemyManager {
	
	public static List<GameObject> EnemyList = new List<GameObject>();
	
	public static void initEnemyList(){
		EnemyList.Clear();
	}
}
