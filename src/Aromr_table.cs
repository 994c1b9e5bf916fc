/*
 * An asset type that lists armor entries. Arom_Manager.Init_Arom_table loads it and fills in each
 * entry's Aromr_name and its Creat_Info.data at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using static Arom_Manager;

[CreateAssetMenu(fileName = "Aromr_table", menuName = "scriptObject/Aromr_table")]
public class Aromr_table : ScriptableObject
{
    public List<Aromr_Data> Aromr_list;
}

[System.Serializable]
public class Aromr_Data
{
    public int Aromr_Id;
    public Equip_type Equip_Point;
    public Material_type material;
    public Sprite Icon;
    public int Aromr_value;
    /// <summary>
    /// The current value, which Recover_Value resets to Aromr_value.
    /// </summary>
    public int Cur_Aromr_value;
    public List<Creat_Info> _creat_info;
    public string Aromr_name;

    public void Recover_Value()
    {
        Cur_Aromr_value = Aromr_value;
    }
}

[System.Serializable]
public class Creat_Info
{
    public int Point_ID;
    public Material_type mate_type;

    [HideInInspector]
    public Item_Data data;

}
