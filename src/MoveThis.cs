using UnityEngine;

//沿x方向移动，出了地图边界就销毁
public class MoveThis : MonoBehaviour {
	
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
		hit();
		if (transform.position.x > UIManager.MapRight || transform.position.x < UIManager.MapLeft){
			Destroy(gameObject);
		}
	}
	
	//碰到目标时的效果
	protected virtual void hit(){
	}
	
	/// <summary>
	/// Reached when it overlaps in x and y; depth is only draw order.
	/// </summary>
	protected bool isReach(GameObject go){
		return System.Math.Abs(go.transform.position.x-transform.position.x) < reach && System.Math.Abs(go.transform.position.y-transform.position.y) < reach;
	}
}
