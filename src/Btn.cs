using UnityEngine;

public class Btn : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount>0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				ray = Camera.mainCamera.ScreenPointToRay ((Vector3)Input.GetTouch (0).position);
				if(Physics.Raycast (ray, out hit,100)){
					// Only the first touch counts, when it begins on a collider within 100 units
					// that has this object's name.
					if(hit.collider.name == transform.name){
						SendMessage("OnClick",gameObject);
					}
				}
			}
		}
	}
}
