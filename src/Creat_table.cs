/*
 * Defines a recipe asset holding crafting entries, each with its parts, icon and unit count.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName ="Creat_Table",menuName = "scriptObject/Creat_Table")]
public class Creat_Table : ScriptableObject
{
    public List<Creat_Data> Data_List;
}

[System.Serializable]
public class Creat_Data
{
    public Creat_name Creat_Name;//制造类型
    public  Sprite  Icon;//箭头图标
    public List<Creat_Info> Creat_info;//制造表
    /// <summary>
    /// Creat_Manager takes this many of each part when staging and grants this many arrows when
    /// crafting.
    /// </summary>
    public int Unit_count;//合成数量
}
