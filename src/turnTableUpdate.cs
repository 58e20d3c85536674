using UnityEngine;

public class turnTableUpdate : MonoBehaviour {

    public float speed=5;
    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns speed degrees per second around z, whatever the frame rate.
        transform.Rotate(Vector3.forward * Time.deltaTime*speed);	
	}
}
