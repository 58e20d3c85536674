/*
 * Lets the player drag runes between slots on a rune screen, and describes the rune under the
 * finger. Start builds one portrait button per filled team slot and makes the first filled slot
 * the current hero. Update splits a drag across touch phases. Began picks up a rune and blanks its
 * slot, Moved drags a floating copy, and Ended drops the rune into an empty slot, swaps it with
 * another rune, or returns it. The drag state lives in fields between frames, and only moves and
 * swaps call save on the two slots involved.
 */
using UnityEngine;

public class FuwenViewUpdate : MonoBehaviour {

	/// <summary>
	/// Floating copy of the picked-up rune. While it is non-null a drag is in progress, and a new
	/// Began does not pick up another source.
	/// </summary>
	private GameObject touchIcon;
	/// <summary>
	/// Id of the picked-up rune. It is written, with tempFuwen, into whichever slot the rune is
	/// dropped on.
	/// </summary>
	private int touchItemId;
	/// <summary>
	/// Slot the drag started from. Its sprite is blanked while dragging and is then restored or
	/// overwritten on release.
	/// </summary>
	private GameObject OItem;
	/// <summary>
	/// Type of the source slot. Type 0 quotes half the price in the description.
	/// </summary>
	private int OType;
	public GameObject hero;

	private GUIText msg;
	
	private Ray ray;
	private RaycastHit hit;
	private Fuwen tempFuwen;
	// Use this for initialization
	void Start () {
		msg = transform.FindChild("Msg").GetComponent<GUIText>();
		
		bool f = true;
		
		int i=0;
		// Empty team entries are -1 and are skipped, so i counts only real heroes and the buttons
		// sit 0.36 apart with no gaps. For example, team [-1, 4, 7] places 4 at i 0 and 7 at i 1,
		// and 4 becomes the current hero.
		foreach(int num in PlayerManager.getTeamList()){
			if(num == -1)continue;
			Hero h = PlayerManager.getHero(num);
			if(f){
				FuwenManager.getInstance().setCurrHeroSort(num);
				hero.GetComponent<RoleUpdate>().anima_id = h.id;
				f = false;
			}
			GameObject heroBtn = Instantiate(Resources.Load("FuwenHeroBtn")) as GameObject;
			heroBtn.transform.parent = this.transform;
			heroBtn.transform.FindChild("HeroIcon").GetComponent<tk2dSprite>().SetSprite(""+h.id);
			heroBtn.transform.localPosition = new Vector3(-1.187055f + i*0.36f,0.6733634f,-2.406f);
			heroBtn.transform.localScale = new Vector3(0.67f,0.67f,0.67f);
			heroBtn.GetComponent<FuwenHeroBtnUpdate>().setHero(h);
			i++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(0);
			
			if(t.phase == TouchPhase.Began){
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				if(Physics.Raycast(ray,out hit,100)){
					
					// Touches on anything without a slot component, or on an empty slot with id 0,
					// pick nothing up.
					if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>() == null){
						return;
					}
					if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId == 0){
						return;
					}
					SoundManager.getInstange().PlayTakeUp();
					touchItemId = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId;
					Fuwen fuwen = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen;
					tempFuwen = fuwen;
					string s = "";
					switch(fuwen.Type){
					case 0:
						s += "攻击+";
						break;
					case 1:
						s += "防御+";
						break;
					case 2:
						s += "生命+";
						break;
					case 3:
						s += "速度+";
						break;
					case 4:
						s += "金币+";
						break;
					case 5:
						s += "经验+";
						break;
					}
					// Types 0 to 2 show the raw value, while the others show it times 100, so a
					// value of 0.2 reads as 20.
					if(fuwen.Type == 0 || fuwen.Type == 1 || fuwen.Type == 2 ) {
						s += fuwen.Value;
					}else{
						s += fuwen.Value*100;
					}
					OType = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().type;
					// Slots of type 0 quote half the price, so a Price of 300 shows as 150.
					if(OType == 0){
						s += (",稀有度:"+fuwen.Level+". 价格:"+fuwen.Price/2);
					}else{
						s += (",稀有度:"+fuwen.Level+". 价格:"+fuwen.Price);
					}
					msg.text = s;
					
					// A second Began while an icon still exists keeps the original source and only
					// moves the icon.
					if(touchIcon == null){
						touchIcon = Instantiate(Resources.Load("TouchIcon")) as GameObject;
						
						OItem = hit.collider.gameObject;
						touchIcon.GetComponent<tk2dSprite>().SetSprite(OItem.GetComponent<tk2dSprite>().CurrentSprite.name);
						// Blanking the source makes the rune look lifted. Each release branch
						// below either gives this sprite back or replaces it.
						OItem.GetComponent<tk2dSprite>().SetSprite("Null");
					}
					touchIcon.transform.position = hit.collider.transform.position;
				}
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(touchIcon!=null){
					ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if(Physics.Raycast(ray,out hit,100)){
						// The icon follows the hit point under the finger at a fixed z of -9.5. It
						// only moves while the ray hits some collider.
						touchIcon.transform.position = new Vector3(hit.point.x,hit.point.y,-9.5f);
					}
				}
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				if(touchIcon!=null){
					ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if(Physics.Raycast(ray,out hit,100)){
						// Dropped on something that is not a slot, the rune's sprite goes back to
						// the source. No ids were changed at pickup, so nothing needs saving.
						if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>() == null){
							OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
							Destroy(touchIcon);
						}else{
							SoundManager.getInstange().PlayTakeDown();
							// Empty target: copy the sprite, id and data across, clear the source
							// id to 0, and save both slots.
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId == 0){
								hit.collider.gameObject.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen = tempFuwen;
								
								OItem.GetComponent<FuwenItemUpdate>().fuwenId = 0;
								OItem.GetComponent<FuwenItemUpdate>().save();
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().save();
							}else{
								// Dropped back on its own slot, the rune is restored without
								// saving. The early return skips the shared Destroy below, so the
								// icon is destroyed here.
								if(hit.collider.gameObject==OItem){
									OItem.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
									OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
									Destroy(touchIcon);
									return;
								}
								
								//交换
								string n = hit.collider.gameObject.GetComponent<tk2dSprite>().CurrentSprite.name;
								// Swap: keep the target's sprite, id and data first, because they
								// are overwritten before the source receives them.
								int id = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId;
								Fuwen fuwen = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen;
								hit.collider.gameObject.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen = tempFuwen;
								
								OItem.GetComponent<FuwenItemUpdate>().fuwenId = id;
								OItem.GetComponent<FuwenItemUpdate>().fuwen = fuwen;
								OItem.GetComponent<tk2dSprite>().SetSprite(n);
								
								OItem.GetComponent<FuwenItemUpdate>().save();
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().save();
							}
							Destroy(touchIcon);
						}
					}else{
						// Released over nothing: the rune returns to its source.
						OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
						Destroy(touchIcon);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the screen by destroying this view's object, with a button sound.
	/// </summary>
	void exit(){
		SoundManager.getInstange().PlayBtn();
		Destroy(this.gameObject);
	}
}
