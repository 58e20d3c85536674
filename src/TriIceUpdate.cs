using UnityEngine;

//冰：向前移动，冻住碰到的怪物
public class TriIceUpdate : MonoBehaviour {
	
	public bool isRight;
	public float speed = 2f;
	public float reach = 0.2f;
	
	void Update () {
		if (CameraUpdate.pause){
			return;
		}
		if (isRight){
			transform.Translate(new Vector3(1,0,0)*Time.deltaTime*speed);
		}else{
			transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*speed);
		}
		foreach (GameObject E in EnemyManager.EnemyList){
			EnemyUpdate em = E.GetComponent<EnemyUpdate>();
			// Reached when it overlaps in x and y; depth is only draw order.
			if (!em.isFreeze && System.Math.Abs(E.transform.position.x-transform.position.x) < reach && System.Math.Abs(E.transform.position.y-transform.position.y) < reach){
				em.getFreeze(isRight);
			}
		}
		if (transform.position.x > UIManager.MapRight || transform.position.x < UIManager.MapLeft){
			Destroy(gameObject);
		}
	}
}
