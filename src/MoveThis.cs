using UnityEngine;

//沿x方向移动，出了地图边界就销毁
public class MoveThis : MonoBehaviour {
	
	public bool isRight;
	public float speed = 2f;
	
	void Update () {
		if (CameraUpdate.pause){
			return;
		}
		if (isRight){
			transform.Translate(new Vector3(1,0,0)*Time.deltaTime*speed);
		}else{
			transform.Translate(new Vector3(-1,0,0)*Time.deltaTime*speed);
		}
		if (transform.position.x > UIManager.MapRight || transform.position.x < UIManager.MapLeft){
			Destroy(gameObject);
		}
	}
}
