/*
 * Waits until ThrowBomb sets a target, then moves toward it at speed each unpaused frame; on
 * arrival it spawns Boom, plays the sound, knocks back and hurts nearby heroes, and destroys
 * itself.
 */
using UnityEngine;

//炸弹：飞到目标点后爆炸，击飞并伤害附近的英雄
public class BombUpdate : MonoBehaviour {
	
	public float speed = 2f;
	public float reach = 0.3f;
	public float hurt = 200f;
	private bool isThrown;
	private Vector3 target;
	
	public void ThrowBomb(Vector3 target){
		this.target = target;
		isThrown = true;
	}
	
	void Update () {
		if (CameraUpdate.pause || !isThrown){
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime*speed);
		if (Vector3.Distance(transform.position, target) < 0.01f){
			Instantiate(Resources.Load("Boom"), target, Quaternion.identity);
			SoundManager.getInstange().PlayBoom();
			foreach (GameObject R in RoleManager.getRoleList().ToArray()){
				RoleUpdate ru = R.GetComponent<RoleUpdate>();
				if (ru.isNear(reach, target)){
					ru.getKnockFly(30, R.transform.position.x > target.x);
					ru.getHurt(hurt, null);
				}
			}
			Destroy(gameObject);
		}
	}
}
