using UnityEngine;

public class ShopFuwenUpdate : MonoBehaviour {
	
	public int num;
	
	private FuwenItemUpdate mFuwenItemUpdate;
	
	// Use this for initialization
	void Start () {
		
		mFuwenItemUpdate = transform.GetComponent<FuwenItemUpdate>();
		
		// num is 1-based; slots with no matching shop entry keep their fuwenId.
		if(num -1 < ShopViewUpdate.ShopItemIdList.Count)
		{
			mFuwenItemUpdate.fuwenId = ShopViewUpdate.ShopItemIdList[num-1];
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
