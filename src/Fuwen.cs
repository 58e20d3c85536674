using System;
using UnityEngine;

//符文类
public class Fuwen : MonoBehaviour
{
    public int Id; //符文Id
    public int Type; //符文属性类型
    public float Value; //符文属性值
    public int Level;       //符文等级
    public int Price;       //符文购买价格
    /// <summary>
    /// Reads a rune's stats from saved keys "Fuwen{Id}type/value/level/price"; an unknown Id gives
    /// all zeros, which reads as type 0.
    /// </summary>
    public Fuwen(int Id)
    {
        this.Id = Id;
        Type = PlayerPrefs.GetInt("Fuwen" + Id + "type", 0);
        Value = PlayerPrefs.GetFloat("Fuwen" + Id + "value", 0);
        Level = PlayerPrefs.GetInt("Fuwen" + Id + "level", 0);
        Price = PlayerPrefs.GetInt("Fuwen" + Id + "price", 0);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



}
