/*
 * Slides the world map between six page positions, starting on the page matching the player's
 * progress, and returns to the welcome scene on Escape. mapNext and mapBack change the target
 * page, and Update eases the map toward it.
 */
using UnityEngine;

public class MapUpdate : MonoBehaviour {

	
	/// <summary>
	/// Public and static, so the current page index can be read without a reference to this map.
	/// </summary>
	public static int mapSort = 0;
	
	private static Vector3[] mapPos =  
	{new Vector3(-0.8504462f,-1.204344f,10.00156f),
		new Vector3(-0.8181074f,0.5398178f,10.00156f),	
		new Vector3(-0.7003093f,2.132766f,10.00156f),
		new Vector3(2.71342f,2.132766f,10.00156f),
		new Vector3(2.71342f,0.3327487f,10.00156f),
		new Vector3(2.625262f,-1.210787f,10.00156f)};
	
	public float speed = 0.01f;
	
	private Vector3 tPos;
	private bool isTouch = false;
	
	
	
	// Use this for initialization
	void Start () {
		// Each map page holds ten stages, e.g. progress 23 starts on page 2; progress 60 stays on the last.
		mapSort = Mathf.Min(PlayerManager.getProcess() / 10, mapPos.Length - 1);
		
		Resources.Load("HeroView");
					
		transform.localPosition = mapPos[mapSort];
		tPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("WelcomeScene");
		// Moves up to 0.1 units per frame until the map is within 0.01 of the target.
		if(Vector3.Distance(transform.localPosition, tPos) > 0.01)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition,tPos, 0.1f);
		}
	}
	
	/// <summary>
	/// Pages stay within 0 to 5. At either end the page does not change, yet check still plays the
	/// sound and refreshes both arrow buttons.
	/// </summary>
	private void mapNext()
	{
		if(mapSort + 1 < mapPos.Length){
			mapSort++;
			tPos = mapPos[mapSort];
		}
		check();
	}
	
	private void mapBack()
	{
		if(mapSort - 1 >= 0 ){
			mapSort--;
			tPos = mapPos[mapSort];
		}
		check();
	}
	
	private void check(){
		SoundManager.getInstange().PlayMapMove();
		transform.parent.FindChild("UI_BtnL").GetComponent<BtnGoUpdate>().Check();
		transform.parent.FindChild("UI_BtnR").GetComponent<BtnGoUpdate>().Check();
	}
}
