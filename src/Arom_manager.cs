/*
 * A singleton for armor data and the armor models shown on the player. Init_Arom_table runs once;
 * it loads the armor table from Resources, names each entry material-then-slot, links recipe
 * items, and indexes entries by name. Equip_Armor sends each current piece to Set_Armor_Value and
 * Show_Armor. Show_Armor turns on player models whose GameObject name equals the material and
 * records them per slot in Cur_Aromr, and UnEquip_Aromr turns them off.
 */
using System.Collections.Generic;
using UnityEngine;

public class Arom_Manager : SigleManger_Mono<Arom_Manager>
{
    [HideInInspector]
    public Dictionary<string, Aromr_Data> All_armor_Dict;
    public List<Aromr_Data> Cur_Player_Armor;
    /// <summary>
    /// Maps each slot to the models currently shown for it. It is created by Init_Arom_table and is
    /// null before that.
    /// </summary>
    public Dictionary<Equip_type, List<GameObject>> Cur_Aromr;
    bool Initialize_aromr;


    public override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        SigleManger<EventManager>.instatnce.AddEvent<Equip_type>("UnEquip_Aromr", UnEquip_Aromr);
        SigleManger<EventManager>.instatnce.AddEvent("Init_Arom_table", Init_Arom_table);
    }

    public void Init_Arom_table()
    {
        if (Initialize_aromr)
            return;
        Initialize_aromr = true;
        All_armor_Dict = new Dictionary<string, Aromr_Data>();
        Cur_Aromr = new Dictionary<Equip_type, List<GameObject>>();
        foreach (var item in Resources.Load<Aromr_table>("Data/Aromr_table").Aromr_list)
        {
            // The name is written into the loaded table's own entries, in the same format as
            // Equip_detail.equip_name.
            item.Aromr_name = item.material.ToString() + item.Equip_Point.ToString();
            Add_ItemToAromr(item._creat_info);
            // When two entries share a name, the first one wins.
            if (!All_armor_Dict.ContainsKey(item.Aromr_name))
            {
                All_armor_Dict.Add(item.Aromr_name, item);
            }
        }
    }

    public void Add_ItemToAromr(List<Creat_Info> info_list)
    {
        foreach (var item in info_list)
        {
            Item_Data data;
            // Looked up by material type. Recipe lines with no matching item leave data unset.
            if (SigleManger_Mono<Item_Manager>.Instance.Item_dict.TryGetValue(item.mate_type, out data))
            {
                item.data = data;
            }
        }
    }

    public void Set_Cur_Player_Aromr(List<Aromr_Data> Set_Aromr)
    {
        // The old list is emptied in place before the reference is replaced with Set_Aromr.
        Cur_Player_Armor.Clear();
        Cur_Aromr.Clear();
        Cur_Player_Armor = Set_Aromr;
    }



    public void Equip_Armor()
    {
        foreach (var item in Cur_Player_Armor)
        {
            // Entries that are null or have no Icon are skipped entirely.
            if(item != null && item.Icon != null)
            {
                SigleManger<EventManager>.instatnce.InvokEvent("Set_Armor_Value", item);
                Show_Armor(item);
            }
        }
    }

    public void Show_Armor(Aromr_Data aromr)
    {
        List<GameObject> aromr_list = new List<GameObject>();
        switch (aromr.Equip_Point)
        {
            case Equip_type.Head:
                foreach (var item in SigleManger_Mono<Player_manager>.Instance.head_aromr)
                {
                    // Models are chosen by GameObject name. For example, Material_type.Iron
                    // matches child models named "Iron".
                    if (item.name == aromr.material.ToString())
                    {
                        aromr_list.Add(item);
                    }
                }
                break;
            case Equip_type.Body:
                foreach (var item in SigleManger_Mono<Player_manager>.Instance.body_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        aromr_list.Add(item);
                    }
                }
                break;
            case Equip_type.Leg:
                foreach (var item in SigleManger_Mono<Player_manager>.Instance.trousers_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        aromr_list.Add(item);
                    }
                }
                break;
            case Equip_type.Foot:
                foreach (var item in SigleManger_Mono<Player_manager>.Instance.food_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        aromr_list.Add(item);
                    }
                }
                break;
            case Equip_type.Sword:
                foreach (var item in SigleManger_Mono<Player_manager>.Instance.Sword)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        // A sword also sets the player's attack level from its Aromr_value.
                        SigleManger_Mono<Player_manager>.Instance.Set_Player_Attack_lv(aromr.Aromr_value);
                        aromr_list.Add(item);
                    }
                }
                break;
            case Equip_type.Bow:
                // The bow uses one model whatever its material is.
                aromr_list.Add(SigleManger_Mono<Player_manager>.Instance.Bow);
                break;
            default:
                // Other slot types return without touching Cur_Aromr.
                return;
        }
        // The old models are turned off before the new ones are turned on, so models the two
        // share stay shown.
        if (Cur_Aromr.ContainsKey(aromr.Equip_Point))
        {
            UnEquip_Aromr(aromr.Equip_Point);
            Cur_Aromr[aromr.Equip_Point] = aromr_list;
        }
        else
        {
            Cur_Aromr.Add(aromr.Equip_Point, aromr_list);
        }
        foreach (var item in aromr_list)
        {
            item.SetActive(true);
        }
    }
    /// <summary>
    /// Requires an entry for the slot in Cur_Aromr, because the indexer throws KeyNotFoundException
    /// otherwise.
    /// </summary>
    public void UnEquip_Aromr(Equip_type equip)
    {
        Debug.Log(equip.ToString());
        foreach (var item in Cur_Aromr[equip])
        {
            item.SetActive(false);
        }
        Cur_Aromr[equip].Clear();
        Cur_Aromr.Remove(equip);
    }
}
