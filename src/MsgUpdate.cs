/*
 * Fades this text mesh by 0.01 alpha per frame while drifting upward, then destroys its object
 * once alpha reaches 0.
 */
using UnityEngine;

public class MsgUpdate : MonoBehaviour {
	
	private tk2dTextMesh text;
	
	void Start () {
		text = transform.GetComponent<tk2dTextMesh>();
	}
	void Update () {
		if(text.color.a>0){
			text.color = new Color(1,1,1,text.color.a-0.01f);
			text.Commit();
			transform.position += new Vector3(0,0.01f,0);
		}else{
			Destroy(gameObject);
		}
	}
}
