/*
 * Shows or hides this button. With isL it appears once PlayerManager.getProcess() reaches
 * (mapSort+1)*10; otherwise it appears whenever mapSort is not 0. Hidden buttons also get alpha 0.
 */
using UnityEngine;

public class BtnGoUpdate : MonoBehaviour {

	public bool isL;
	// Use this for initialization
	void Start () {
		Check ();
	}
	public void Check(){
		if (isL) {
			// mapSort 0 needs a process of 10 or more, and mapSort 1 needs 20.
			if(PlayerManager.getProcess()>(MapUpdate.mapSort+1)*10-1){
				transform.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
				gameObject.SetActive(true);
			}else{
				transform.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
				gameObject.SetActive(false);
			}
		} else {
			if(MapUpdate.mapSort!=0){
				transform.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
				gameObject.SetActive(true);
			}else{
				transform.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
				gameObject.SetActive(false);
			}
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
