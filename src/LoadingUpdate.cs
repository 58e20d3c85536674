/*
 * Puts a random one of Plane1 to Plane4 at z 10, then asynchronously loads the scene chosen by
 * loadTo; any other value loads nothing.
 */
using UnityEngine;
public class LoadingUpdate : MonoBehaviour {
	public static int loadTo;
	// Use this for initialization
	void Start () {
		GameObject.Find("Plane"+Random.Range(1,5)).transform.localPosition=new Vector3(0,0,10f);
		switch(loadTo){ 
		case 0:
			Application.LoadLevelAsync("MenuScene");
		break;
		case 1:
			RoleManager.initRoleList();
			Application.LoadLevelAsync("FightScene");
			break;
		}
	}
}
