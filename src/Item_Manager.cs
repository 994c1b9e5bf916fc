/*
 * Builds item lookups from the item and recipe assets, spawns pickups on the track and counts what
 * the player collects during a run. Initialisation runs once, when the "Init_Item_Manager" event
 * subscribed in Start fires, and a flag blocks later calls. Recipe parts are linked to item data
 * by material type, so crafting can match them against bag keys. Collected items build up in
 * Cur_Had_Item until Creat_Manager merges them into the bag and clears the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Item_Manager : SigleManger_Mono<Item_Manager>
{
    public int unit_spwn_Count_Max;
    public int unit_spwn_Count_Min;
    private item_Table item_table;//物品表
    public Dictionary<Material_type,Item_Data> Item_dict;//物品
    public Dictionary<Creat_name, Creat_Data> Creat_Item_dict;//制造物品
    public Dictionary<Item_Data, int> Cur_Had_Item;//本次获取物品
    bool Initialize_item;//只初始化一次
    public override void Awake()
    {
        base.Awake();
    }

    public void Init_Item_Manager()
    {
        if (Initialize_item) return;
        Initialize_item = true;
        Cur_Had_Item = new Dictionary<Item_Data, int>();
        Creat_Item_dict = new Dictionary<Creat_name, Creat_Data>();
        Item_dict = new Dictionary<Material_type,Item_Data>();
        item_table = Resources.Load<item_Table>("Data/Item_Table");
        foreach (Item_Data data in item_table.item_list)
        {
            // Only the first item of each material type is kept.
            if (!Item_dict.ContainsKey(data.mate_type))
            { Item_dict.Add(data.mate_type, data); }
        }
        Init_Creat_table();
    }

    /// <summary>
    /// 制造表初始化
    /// </summary>
    public void Init_Creat_table()
    {
        Creat_Table Creat_Item_table = Resources.Load<Creat_Table>("Data/Creat_Table");
        foreach (Creat_Data data in Creat_Item_table.Data_List)
        {
            Add_ItemToCreat(data.Creat_info);
            if (!Creat_Item_dict.ContainsKey(data.Creat_Name))
                Creat_Item_dict.Add(data.Creat_Name, data);
        }
    }

    /// <summary>
    /// Writes the matching item data into each recipe entry in place. Entries whose material type
    /// has no item keep their existing data.
    /// </summary>
    public void Add_ItemToCreat(List<Creat_Info> info_list)
    {
        foreach (Creat_Info _info in info_list)
        {
            Item_Data data;
            if (Item_dict.TryGetValue(_info.mate_type,out data))
            {
                _info.data = data;
            }
        }
    }

    private void Start()
    {
        SigleManger<EventManager>.instatnce.AddEvent("Init_Item_Manager", Init_Item_Manager);
    }
    
    /// <summary>
    /// 随即生成物品
    /// </summary>
    /// <param name="obstacle_point"></param>
    /// <param name="parent"></param>
    public void Spwn_mutiple_item(Vector3 obstacle_point, Transform parent,List<Vector3> can_Spwn_point)
    {
        // Random.Range with integers excludes the upper bound, so spawning goes ahead for values 0
        // to 40: 41 out of 100.
        if (Random.Range(0, 100) > 40) return;
        Material_type item_type;
        switch (SigleManger_Mono<Ground_Manager>.Instance.Cur_Ground_typ)
        {
            case Ground_type.Foreset: item_type = Material_type.Wood;
                break;
            case Ground_type.Icearea: item_type = Material_type.Iron;
                break;
            case Ground_type.Desert: item_type = Material_type.Gold;
                break;
            case Ground_type.Endarea: item_type = Material_type.Diamond;
                break;
            default: item_type = Material_type.Wood;
                break;
        }
        Item_Data item = new Item_Data();
        // The loop keeps overwriting, so the last item of the chosen type in the list wins.
        foreach (Item_Data item_data in item_table.item_list)
        {
            if (item_data.mate_type == item_type)
                item = item_data;
        }
        if (item == null) return;
        //物品数量
        int mutiple_item_count = Random.Range(unit_spwn_Count_Min, unit_spwn_Count_Max);
        //间隔
        float item_gap = SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance / (mutiple_item_count + 1);
        //物品位置
        Vector3 Spwn_Way = can_Spwn_point[Random.Range(0, can_Spwn_point.Count)];
        //循环生成
        for (int i = 0; i < mutiple_item_count; i++)
        {
            GameObject newitem = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Item/" + item.mate_type.ToString());
            // init_self runs this callback right away, so i still holds the current loop value
            // when the position is set.
            newitem.GetComponent<Item_object>().init_self(item, () => {
                newitem.transform.parent = parent;
                newitem.transform.position = obstacle_point + Spwn_Way
                                + Vector3.forward * item_gap * i;
            });
        }
    }
    /// <summary>
    /// 获取物品 单物体
    /// </summary>
    /// <param name="mate_type"></param>
    public void Get_Item(Material_type mate_type)
    {
        Item_Data getItem;
        if (Item_dict.TryGetValue(mate_type,out getItem))
        {
            if (Cur_Had_Item.ContainsKey(getItem))
                Cur_Had_Item[getItem]++;
            else
                Cur_Had_Item.Add(getItem, 1);
        }
    }
    /// <summary>
    /// 清除缓存零件
    /// </summary>
    public void Clear_Cur_Had_Item()
    {
        Cur_Had_Item.Clear();
    }
}
