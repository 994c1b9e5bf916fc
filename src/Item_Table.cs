/*
 * Defines the item table asset and the item data it lists. Item data objects serve as dictionary
 * keys in the bag and the pickup cache, compared by reference.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品表
/// </summary>
[CreateAssetMenu(fileName ="Item_Table",menuName = "scriptObject/item_Data")]
public class item_Table : ScriptableObject
{
    public List<Item_Data> item_list;
    
}

/// <summary>
/// 物品数据 ---States
/// </summary>
[System.Serializable]
public class Item_Data
{
    public int Item_Id;
    public Material_type mate_type;//种类
    public int Score;//分数
    public Sprite Icon;//图标
    public string name;

    public Item_Data() {}
    public Item_Data(Material_type type,Sprite icon)
    {
        mate_type = type;
        Icon = icon;
    }
}
