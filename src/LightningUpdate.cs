using UnityEngine;
using System.Collections.Generic;

//闪电：向前移动，击飞并伤害碰到的英雄，每个英雄一次
public class LightningUpdate : MonoBehaviour {
	
	public bool isRight;
	public float speed = 2f;
	public float reach = 0.2f;
	public float hurt = 200f;
	private List<GameObject> hitList = new List<GameObject>();
	
	void Update () {
		if (CameraUpdate.pause){
			return;
		}
		if (isRight){
			transform.Translate(new Vector3(1,0,0)*Time.deltaTime*speed);
		}else{
			transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*speed);
		}
		foreach (GameObject R in RoleManager.getRoleList().ToArray()){
			if (!hitList.Contains(R) && System.Math.Abs(R.transform.position.x-transform.position.x) < reach && System.Math.Abs(R.transform.position.y-transform.position.y) < reach){
				hitList.Add(R);
				R.GetComponent<RoleUpdate>().getKnockFly(30,isRight);
				R.GetComponent<RoleUpdate>().getHurt(hurt,null);
			}
		}
		if (transform.position.x > UIManager.MapRight || transform.position.x < UIManager.MapLeft){
			Destroy(gameObject);
		}
	}
}
