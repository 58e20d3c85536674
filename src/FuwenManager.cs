/*
 * One static instance holds the hero sort chosen on the rune screen, which FuwenHeroBtnUpdate
 * writes and FuwenItemUpdate reads. AddFuwen creates a rune with random stats and stores it in
 * PlayerPrefs.
 */
using System;
using UnityEngine;

//符文管理类（单例）
public class FuwenManager : MonoBehaviour
{
    //装备符文时用来记录是第几个英雄
    private int currHeroSort;

    //单例
    static FuwenManager mFuwenManager = new FuwenManager();

    public static FuwenManager getInstance()
    {
        return mFuwenManager;
    }

    public FuwenManager()
    {
    }

    public void setCurrHeroSort(int sort)
    {
        this.currHeroSort = sort;
    }
    public int getCurrHeroSort()
    {
        return currHeroSort;
    }

    //通过等级随机添加一个新符文到背包或者商店或者结算界面
    public int AddFuwen(int level, int ViewType = 0)
    {
        bool isFull = true;
        int BagIndex = 0;
        // Finds the first empty bag slot among bag1 to bag16, where a stored 0 means empty.
        for (int i = 1; i < 17; i++)
        {
            int BagFuwenId = PlayerPrefs.GetInt("bag" + i, 0);
            if (BagFuwenId == 0)
            {
                BagIndex = i;
                isFull = false;
                break;
            }
        }
        // A full bag blocks only ViewType 0. Other views still create the rune, just without
        // placing it.
        if(isFull && ViewType == 0)
        {
            return -1;
        }
        //随机获取符文属性类型
        int Type = UnityEngine.Random.Range(0, 6);
        float Value = 0;
        // Types 0 to 2 get 3 × level minus 0 to 2, so level 4 gives 10 to 12. Type 3 gets 0.01 ×
        // level, and types 4 and 5 get 0.05 × level.
        if (Type == 0)
        {
            Value = 3 * level - UnityEngine.Random.Range(0, 3);
        }
        else if (Type == 1)
        {
            Value = 3 * level - UnityEngine.Random.Range(0, 3);
        }
        else if (Type == 2)
        {
            Value = 3 * level - UnityEngine.Random.Range(0, 3);
        }
        else if (Type == 3)
        {
            Value = 0.01f * level;
        }
        else if (Type == 4)
        {
            Value = 0.05f * level;
        }
        else if (Type == 5)
        {
            Value = 0.05f * level;
        }

        
        //随机获取符文价格
        int Price = 100 * level + UnityEngine.Random.Range(0, 20 * level);
        int FuwenId;
        // The counter is raised before use, so ids start at 1 and 0 stays free to mean an empty
        // slot.
        FuwenId = PlayerPrefs.GetInt("FuwenId", 0);
        FuwenId += 1;
        PlayerPrefs.SetInt("FuwenId", FuwenId);
        PlayerPrefs.SetInt("Fuwen" + FuwenId + "type", Type);
        PlayerPrefs.SetFloat("Fuwen" + FuwenId + "value", Value);
        PlayerPrefs.SetInt("Fuwen" + FuwenId + "level", level);
        PlayerPrefs.SetInt("Fuwen" + FuwenId + "price", Price);
        // Bag adds return the rune's type, or -1 when the bag is full. Other views return the new
        // id.
        if(ViewType == 0){
            PlayerPrefs.SetInt("bag" + BagIndex, FuwenId);
            PlayerPrefs.Save();
            return Type;
        }
        else
        {
            PlayerPrefs.Save();
            return FuwenId;
        }
    }
}
