/*
 * Spawns the Msg resource at the fixed point (0, 0.94, -9) and writes the given text into its text
 * mesh; the one instance is reached through getInstance.
 */
using UnityEngine;

public class ShowInfoManager : MonoBehaviour {

	private static ShowInfoManager mShowInfoManager = new ShowInfoManager();
	public static ShowInfoManager getInstance(){return mShowInfoManager;}
	
	public void ShowMsg(string msg){
		
		
		GameObject go = Instantiate(Resources.Load("Msg"),new Vector3(0,0.94f,-9),Quaternion.identity) as GameObject;
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		text.text = msg;
		text.Commit();
		
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
