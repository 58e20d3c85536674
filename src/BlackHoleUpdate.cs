/*
 * Each unpaused frame pulls every listed enemy within reach toward this object and counts time
 * down, destroying the object at zero.
 */
using UnityEngine;

//黑洞：把附近的怪物吸向自己，过一会儿消失
public class BlackHoleUpdate : MonoBehaviour {
	
	public float reach = 1f;
	public float time = 2f;
	
	void Update () {
		if (CameraUpdate.pause){
			return;
		}
		foreach (GameObject E in EnemyManager.EnemyList){
			if (Vector3.Distance(E.transform.position, transform.position) < reach){
				E.GetComponent<EnemyUpdate>().BlackHoleTo(transform.position);
			}
		}
		time -= Time.deltaTime;
		if (time <= 0){
			Destroy(gameObject);
		}
	}
}
