/*
 * After init sets damage, shooter and target, the arrow flies at speed toward the target's current
 * position each unpaused frame; within 0.05 it hurts the target through EnemyUpdate, or through
 * RoleUpdate when there is none, and destroys itself.
 */
using UnityEngine;

//箭：飞向目标，命中一次后销毁
public class arrowUpdate : MonoBehaviour {
	
	public float speed = 3f;
	private float hurt;
	private GameObject shooter;
	private Transform target;
	
	public void init(float hurt, GameObject shooter, Transform target){
		this.hurt = hurt;
		this.shooter = shooter;
		this.target = target;
	}
	
	void Update () {
		if (CameraUpdate.pause){
			return;
		}
		//目标已经不在了
		if (target == null){
			Destroy(gameObject);
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime*speed);
		if (Vector3.Distance(transform.position, target.position) < 0.05f){
			if (target.GetComponent<EnemyUpdate>() != null){
				target.GetComponent<EnemyUpdate>().getHurt(hurt, shooter);
			}else{
				target.GetComponent<RoleUpdate>().getHurt(hurt, shooter);
			}
			Destroy(gameObject);
		}
	}
}
