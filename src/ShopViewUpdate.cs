/*
 * Runs the rune shop as drag and drop between slots, each carrying a FuwenItemUpdate with an id, a
 * Fuwen and a slot type. A touch that begins on a filled slot shows the rune's stats and price,
 * blanks the slot's sprite and spawns a floating icon. Moving the touch drags that icon, and
 * releasing it settles the outcome from the source and target slot types. Type 2 marks shop slots:
 * an owned rune dropped on one is sold for half its price, and a shop rune dropped on an empty
 * non-shop slot is bought if gold allows. Other drops move or swap runes, and every changed slot
 * calls save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ShopViewUpdate : MonoBehaviour {
	
	/// <summary>
	/// Static, so the stock outlives each view; Awake refills it only when it is empty or every id
	/// in it is 0.
	/// </summary>
	public static List<int> ShopItemIdList = new List<int>();
	
	private tk2dTextMesh Gold;
	
	GameObject touchIcon;//跟随触点的图标
	/// <summary>
	/// Id of the dragged rune, taken when the touch begins and written into the drop target on
	/// release.
	/// </summary>
	int touchItemId;
	
	GameObject OItem;//点触的原图标
	/// <summary>
	/// Slot type of the drag source; 0 shows the halved price and 2 means the rune comes from the
	/// shop.
	/// </summary>
	int OType;
	
	void Awake(){
		
		bool isNull = true;
		foreach(int id in ShopItemIdList){
			if(id != 0){
				isNull = false;
			}
		}
		if(isNull){
			refresh();
		}
	}
	
	/// <summary>
	/// Replaces the stock with new runes from FuwenManager, at one level above the current stage
	/// id; the loop's upper bound is drawn again on each pass.
	/// </summary>
	static void refresh(){
		
		ShopItemIdList.Clear();
		for(int i3=0;i3<UnityEngine.Random.Range(3,5);i3++){
			ShopItemIdList.Add(FuwenManager.getInstance().AddFuwen(StageManager.getInstance().getStageId()+1,2));
		}
	}
	
	void Start () {
		Gold = transform.FindChild("Gold").GetComponent<tk2dTextMesh>();
		
		Gold.text = "GOLD:"+PlayerManager.getGold();
		Gold.Commit();
		
		msg = transform.FindChild("Msg").GetComponent<GUIText>();
	}
	
	public GameObject hero;
	
	
	
	
	private GUIText msg;
	Ray ray;
    RaycastHit hit;
	
	/// <summary>
	/// The dragged rune, kept so it can be handed to the target slot on release.
	/// </summary>
	Fuwen tempFuwen;
	
	void Update () {
	
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began){
				
				
				ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast (ray,out hit,100f)) {
					
					// A touch that lands on a non-slot collider or an empty slot (id 0) starts no
					// drag.
					if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>() == null){
						return;
					}
					if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId == 0){
						return;
					}
					
					SoundManager.getInstange().PlayTakeUp();
					
					touchItemId = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId;
					Fuwen touchFuwen = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen;
					tempFuwen = touchFuwen;
					
					string str = string.Empty;
					switch(touchFuwen.Type){
					case 0:
						str+="攻击+";
						break;
					case 1:
						str+="防御+";
						break;
					case 2:
						str+="生命+";
						break;
					case 3:
						str+="速度+";
						break;
					case 4:
						str+="金钱+";
						break;
					case 5:
						str+="经验+";
						break;
					}
					// Attack, defence and life runes show Value as it is; the other types show it
					// times 100, so a Value of 0.25 reads 25.
					if(touchFuwen.Type == 0 || touchFuwen.Type == 1 || touchFuwen.Type == 2){
						str+=touchFuwen.Value;
					}else{
						str+=touchFuwen.Value*100;
					}
					
					
					OType =  hit.collider.gameObject.GetComponent<FuwenItemUpdate>().type;
					// A rune in a type-0 slot shows half its price, the same amount a sale pays.
					if(OType == 0){
						str+=" ,稀有度:"+touchFuwen.Level+". 价格:"+touchFuwen.Price/2;
					}else{
						str+=" ,稀有度:"+touchFuwen.Level+". 价格:"+touchFuwen.Price;
					}
					msg.text = str;
					
					
					// Only one drag icon exists at a time; it takes the source's sprite, and the
					// source shows the Null sprite until the drop restores or moves it.
					if(touchIcon == null){
						touchIcon = Instantiate(Resources.Load("TouchIcon")) as GameObject;
						
						OItem = hit.collider.gameObject;
						touchIcon.GetComponent<tk2dSprite>().SetSprite(OItem.GetComponent<tk2dSprite>().CurrentSprite.name);
						OItem.GetComponent<tk2dSprite>().SetSprite("Null");
					}
					touchIcon.transform.position = hit.collider.transform.position;
					
				}
			}
		}
		
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(touchIcon != null){
					ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if (Physics.Raycast (ray,out hit,100f)) {
						// The icon follows the hit point of the touch, with z fixed at -9.5.
						touchIcon.transform.position = new Vector3(hit.point.x,hit.point.y,-9.5f);
					}
				}
			}
		}
		
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Ended){
				if(touchIcon != null){
					
					ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
					if (Physics.Raycast (ray,out hit,100f)) {
						
						
						// Drags that start outside the shop end in a move, a swap or a sale.
						if(OType != 2){
							// Dropping on a collider that is not a slot only puts the sprite back,
							// because the source's id was never cleared.
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>() == null){
								OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								Destroy(touchIcon);
								return;
							}
							// Selling pays half of the source rune's price, and the source slot is
							// emptied and saved while its sprite stays Null.
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().type == 2){
								PlayerManager.AddGold(OItem.GetComponent<FuwenItemUpdate>().fuwen.Price/2);
								Gold.text = "GOLD:"+PlayerManager.getGold();
								Gold.Commit();
								
								OItem.GetComponent<FuwenItemUpdate>().fuwenId = 0;
								OItem.GetComponent<FuwenItemUpdate>().save();
								
								
								Destroy(touchIcon);
								return;
							}
							// Empty target: the rune moves there, and both slots are saved, the
							// source with id 0.
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId == 0){
								SoundManager.getInstange().PlayTakeDown();
								hit.collider.gameObject.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen = tempFuwen;
								
								OItem.GetComponent<FuwenItemUpdate>().fuwenId = 0;
								OItem.GetComponent<FuwenItemUpdate>().save();
								
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().save();
							}else{
								SoundManager.getInstange().PlayTakeDown();
								
								// Dropped back on its own slot, only the sprite is restored.
								if(hit.collider.gameObject == OItem){
									OItem.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
									OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
									Destroy(touchIcon);
									return;
								}
								
								// Swap: the target's sprite, id and rune go to the source, the
								// dragged rune fills the target, and both slots save.
								string tempSprite = hit.collider.gameObject.GetComponent<tk2dSprite>().CurrentSprite.name;
								int tempFuwenId = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId;
								Fuwen targetFuwen = hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen;
								hit.collider.gameObject.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen = tempFuwen;
								
								OItem.GetComponent<FuwenItemUpdate>().fuwenId = tempFuwenId;
								OItem.GetComponent<FuwenItemUpdate>().fuwen = targetFuwen;
								OItem.GetComponent<tk2dSprite>().SetSprite(tempSprite);
								OItem.GetComponent<FuwenItemUpdate>().save();
								
								hit.collider.gameObject.GetComponent<FuwenItemUpdate>().save();
							}
							Destroy(touchIcon);
						}else{
							// A shop rune is bought only when dropped on an empty non-shop slot;
							// every other drop returns it to its shop slot at no charge.
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>() == null){
								OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								Destroy(touchIcon);
								return;
							}
							
							if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId == 0){
								if(hit.collider.gameObject.GetComponent<FuwenItemUpdate>().type != 2){
									Fuwen temp = new Fuwen(touchItemId);
									// The price check uses a Fuwen rebuilt from the id, and gold
									// is deducted only after both slots are saved.
									if(temp.Price > PlayerManager.getGold()){
										ShowInfoManager.getInstance().ShowMsg("YOU NEED MORE MONEY!");
										OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
										Destroy(touchIcon);
										return;
									}
									hit.collider.gameObject.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
									
									hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwenId = touchItemId;
									hit.collider.gameObject.GetComponent<FuwenItemUpdate>().fuwen = tempFuwen;
									
									OItem.GetComponent<FuwenItemUpdate>().fuwenId = 0;
									OItem.GetComponent<FuwenItemUpdate>().save();
									
									hit.collider.gameObject.GetComponent<FuwenItemUpdate>().save();
									
									PlayerManager.AddGold(-1*temp.Price);
									Gold.text = "GOLD:"+PlayerManager.getGold();
									Gold.Commit();
								}else{
									OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								}
								
								Destroy(touchIcon);
							}else{
								OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
								Destroy(touchIcon);
								return;
							}
						}
					}else{
						// Released over nothing: the item returns to its source.
						OItem.GetComponent<tk2dSprite>().SetSprite(touchIcon.GetComponent<tk2dSprite>().CurrentSprite.name);
						Destroy(touchIcon);
					}
				}
				
			}
		}
	}
	
	
	
	void exit(){
		SoundManager.getInstange().PlayBtn();
		Destroy(gameObject);
	}
}
