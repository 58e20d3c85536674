using System;
using UnityEngine;

//符文物品UI
public class FuwenItemUpdate : MonoBehaviour
{

    public int fuwenId; //符文Id
    public int num; //符文是第几个
    public int type; //符文是那个类型的 0-背包（符文背包） 1-装备 2-商店
    public Fuwen fuwen;

    // Use this for initialization
    void Start()
    {
        refresh();
    }


    /// <summary>
    /// Loads the id for this slot; 0 means empty here, unlike the -1 the battle scene treats as
    /// empty.
    /// </summary>
    public void refresh()
    {

        if (type == 0)
        {
            // 背包里的符文 num是位置
            fuwenId = PlayerPrefs.GetInt("bag" + num, 0);
        }
        else if (type == 1)
        {
            int currHeroSort = FuwenManager.getInstance().getCurrHeroSort();
            fuwenId = PlayerPrefs.GetInt("hero" + currHeroSort + "fuwen" + num, 0);
        }
        else if (type == 2)
        {
            // 在符文商店的符文 num是位置
            if (num - 1 >= 0 && num - 1 < ShopViewUpdate.ShopItemIdList.Count) //安全判断
            {
                fuwenId = ShopViewUpdate.ShopItemIdList[num - 1];
            }
        }
        fuwen = new Fuwen(fuwenId);
        if (fuwenId == 0)
        {
            this.transform.GetComponent<tk2dSprite>().SetSprite("Null");
        }
        else
        {
            // Rune sprites are named by type number.
            this.transform.GetComponent<tk2dSprite>().SetSprite("" + fuwen.Type);
        }
    }

    public void save()
    {
        if (type == 0)
        {
            PlayerPrefs.SetInt("bag" + num, fuwenId);
        }
        else if (type == 1)
        {
            int currHeroSort = FuwenManager.getInstance().getCurrHeroSort();
            PlayerPrefs.SetInt("hero" + currHeroSort + "fuwen" + num, fuwenId);
        }
        else if (type == 2)
        {
            if (num - 1 >= 0 && num - 1 < ShopViewUpdate.ShopItemIdList.Count) //安全判断
            {
                // A bought slot keeps its place in the shop list as 0, so the other slots keep their runes.
                ShopViewUpdate.ShopItemIdList[num - 1] = fuwenId;
            }
        }
        PlayerPrefs.Save();
    }
}
