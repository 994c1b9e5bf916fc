/*
 * Runs the crafting and inventory screen. The bag is a map from part data to count, and crafted
 * weapons are a map from armor data to their UI slot; the bag UI is rebuilt from its map after
 * every change. Update_Table stages a recipe by moving the needed parts from the bag into table
 * slots and remembering the armor or arrow recipe. Creat_Weapon then consumes those parts and
 * grants the result, while Clear_Table(true) undoes the staging. At start it loads saved parts and
 * weapons and merges this run's pickups; saving writes both maps through SaveManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Creat_Manager : SigleManger_Mono<Creat_Manager>
{
    public Dictionary<Aromr_Data,Weapon_Slot> Cur_Aromr_dict;//武器集合
    public Dictionary<Item_Data, int> Slot_dic;//背包集合
    public GameObject Creat_tabe_Contain;//合成界面
    public GameObject Bag_table_Contain;//背包
    public GameObject Weapon_Contain;
    public List<Item_Slot>  Creat_table_Slot;//合成物品
    public List<Item_Slot> Bag_Slot_list;//背包物品
    public List<Weapon_Slot>  Weapon_Slot_list;//武器
    public List<Item_Data> Test_list;
    /// <summary>
    /// Filled in Start with 20 of every item in the item table, and merged into the bag by
    /// Test_add_item.
    /// </summary>
    public Dictionary<Item_Data, int> test_dict;
    [HideInInspector]
    public item_Table item_table;

    /// <summary>
    /// Set only when every recipe point was filled. Clear_Table(true) resets both staged fields,
    /// and Creat_Weapon grants and then resets them.
    /// </summary>
    private Aromr_Data Prepear_Aromr;//临时武器
    private Creat_Data Prepear_Data;//临时箭

    public Sprite empty_icon;

    public override void Awake()
    {
        base.Awake();
        // Lets other code trigger a save through the event system; OnDestroy removes the same
        // delegate.
        SigleManger<EventManager>.instatnce.AddEvent("Save_Data", Save_Data);
        
        SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count("打开物品栏",1);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Save_Data", Save_Data);
    }

    /// <summary>
    /// Order matters here: both maps must exist before Load_Save_Data and Load_Cur_Had_Data write
    /// into them, and the slot lists must be gathered before Update_Table indexes them.
    /// </summary>
    void Start()
    {
        //背包初始化
        Slot_dic = new Dictionary<Item_Data, int>();
        test_dict = new Dictionary<Item_Data, int>();
        //武器初始化
        Cur_Aromr_dict = new Dictionary<Aromr_Data, Weapon_Slot>();
        Weapon_Slot_list = new List<Weapon_Slot>();
        Bag_Slot_list = new List<Item_Slot>();
        Creat_table_Slot = new List<Item_Slot>();
        item_table = Resources.Load<item_Table>("Data/Item_Table");
        // A recipe point's Point_ID indexes this list, so the order of children under the table
        // container sets the slot numbering.
        Creat_tabe_Contain.transform.GetComponentsInChildren<Item_Slot>(Creat_table_Slot);
        Bag_table_Contain.transform.GetComponentsInChildren<Item_Slot>(Bag_Slot_list);
        Weapon_Contain.transform.GetComponentsInChildren<Weapon_Slot>(Weapon_Slot_list);
        foreach (Item_Slot slot in Creat_table_Slot)
        {
            slot.Set_Null();
        }

        //测试背包 加载背包
        foreach (Item_Data item in item_table.item_list)
        {
            test_dict.Add(item, 20);
        }
        // Saved parts and weapons are restored first, then the pickups of the current run are
        // added on top.
        Load_Save_Data();
        Load_Cur_Had_Data();
    }

    /// <summary>
    /// 修改零件数量
    /// </summary>
    /// <param name="data"></param>
    /// <param name="Change_count"></param>
    public void Change_Slot_dict(Item_Data data, int Change_count)
    {

        if (Slot_dic.ContainsKey(data))
        {
            if (Slot_dic[data] + Change_count <= 0)//集合内有改物体
            {
                Slot_dic.Remove(data);
            }
            else
                Slot_dic[data] += Change_count;

        }
        else
        {
            if (Change_count <= 0) return;
            Slot_dic.Add(data, Change_count);
        }
        Update_Bag();

    }

    /// <summary>
    /// Adds every pair into the bag as is: existing keys are summed and new keys are inserted even
    /// with zero or negative values. The UI is rebuilt once, after the whole merge.
    /// </summary>
    public void Update_Slot_dict(Dictionary<Item_Data,int> add_Item)
    {
        foreach (KeyValuePair<Item_Data,int> dic in add_Item)
        {
            if (Slot_dic.ContainsKey(dic.Key))
            {
                Slot_dic[dic.Key] += dic.Value;
            }
            else Slot_dic.Add(dic.Key, dic.Value);
        }
        Update_Bag();
    }

    /// <summary>
    /// 刷新背包
    /// </summary>
    public void Update_Bag()
    {
        ///先全部清除除当前背包物品
        Clear_Bag();
        ///更新
        foreach (KeyValuePair<Item_Data, int> dic in Slot_dic)
        {
            GameObject Item = SigleManger<PoolManager>.instatnce.spwnObj("UI/Creat_Table/Creat_Item");
            Item.transform.parent = Bag_table_Contain.transform;
            Item.transform.localScale = Vector3.one;
            // Each slot is forced to 130 by 130 after being reparented, whatever size the pooled
            // object had before.
            Item.GetComponent<RectTransform>().sizeDelta = Vector2.one * 130;
            Item.GetComponent<Item_Slot>().Init_Slot(dic.Key, dic.Value);
        }
    }
    /// <summary>
    /// 添加武器
    /// </summary>
    /// <param name="data"></param>
    /// <param name="add_count"></param>
    public void Add_Weapon(Aromr_Data data, int add_count)
    {
        if (data == null) return;
        if (!Cur_Aromr_dict.ContainsKey(data))//不存在
        {
            GameObject newSlot = Instantiate(Resources.Load<GameObject>("UI/Creat_Table/Weapon_Slot"), Weapon_Contain.transform);
            Weapon_Slot newWeapon = newSlot.GetComponent<Weapon_Slot>();
            newWeapon.Initi_Slot(data, add_count);
            Cur_Aromr_dict.Add(data, newWeapon);
        }
        else
            Cur_Aromr_dict[data].Update_count(add_count);

    }
    /// <summary>
    /// Takes away one weapon. When the last one goes, its slot object is pushed to the pool under
    /// the object's name and the map entry is dropped; unknown data is ignored.
    /// </summary>
    public void Remove_Weapon(Aromr_Data data)
    {
        Weapon_Slot Weapon;
        if (Cur_Aromr_dict.TryGetValue(data, out Weapon))
        {
            if (Weapon.Weapon_count > 1)
            {
                Weapon.Update_count(-1);
            }
            else
            {
                SigleManger<PoolManager>.instatnce.PushObj(Weapon.name, Weapon.gameObject);
                Cur_Aromr_dict.Remove(data);
            }
        }
    }
    /// <summary>
    /// 清除Bag 界面内所有物品
    /// </summary>
    public void Clear_Bag()
    {
        Bag_Slot_list.Clear();
        // The list is refilled from the children, hidden bag included, so it reflects whatever
        // Update_Bag spawned last.
        Bag_table_Contain.transform.GetComponentsInChildren<Item_Slot>(true, Bag_Slot_list);
        foreach (Item_Slot item in Bag_Slot_list)
        {
            // Pushed under the same path Update_Bag spawns from, so the pool can hand these
            // objects back out.
            SigleManger<PoolManager>.instatnce.PushObj("UI/Creat_Table/Creat_Item", item.gameObject);
        }
    }
    /// <summary>
    /// 清除合成界面物品
    /// </summary>
    /// <param name="Return_Item">是否返回物品</param>
    public void Clear_Table(bool Return_Item)
    {
        // Parts going back to the bag take the staged piece or arrows with them.
        if (Return_Item)
        {
            Prepear_Aromr = null;
            Prepear_Data = null;
        }
        foreach (Item_Slot item in Creat_table_Slot)
        {
            if (item.item_Data != null)
            {
                if (Return_Item)
                {
                    Change_Slot_dict(item.item_Data, item.Item_count);
                }
                item.Set_Null();
            }                
        }
    }
    /// <summary>
    /// 更新合成槽
    /// </summary>
    /// <param name="creat_info_list"></param>
    public void Update_Table(List<Creat_Info> creat_info_list ,Aromr_Data Aromr)
    {
        Clear_Table(true);//清除界面上的零件并返回背包
        int add_Item_Count_temp = 0;
        foreach (Creat_Info creat_info_slot in creat_info_list)//遍历创建点
        {
            if (Slot_dic.ContainsKey(creat_info_slot.data) 
                && Slot_dic[creat_info_slot.data] >= 10)//如背包内存在该零件
            {
                Change_Slot_dict(creat_info_slot.data, -10);//在背包内删除该零件
                Creat_table_Slot[creat_info_slot.Point_ID].Init_Slot(creat_info_slot.data, 10);//在创建槽创建该零件
                add_Item_Count_temp++;
            }
        }
        if (add_Item_Count_temp == creat_info_list.Count)
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Show_Creat");//显示制作按钮
            Prepear_Aromr = Aromr;

        }
        if (add_Item_Count_temp >0)
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Show_Clear");//显示清除按钮
        }
    }
    /// <summary>
    /// 更新合成槽 -- Creat_Data
    /// </summary>
    /// <param name="creat_info_list"></param>
    /// <param name="creat_data"></param>
    public void Update_Table(List<Creat_Info> creat_info_list, Creat_Data creat_data)
    {
        Clear_Table(true);//清除界面上的零件并返回背包
        int add_Item_Count_temp = 0;
        foreach (Creat_Info creat_info_slot in creat_info_list)//遍历创建点
        {
            Debug.Log(creat_info_slot.Point_ID);
            if (Slot_dic.ContainsKey(creat_info_slot.data)
                && Slot_dic[creat_info_slot.data] >= creat_data.Unit_count)//如背包内存在该零件
            {
                Change_Slot_dict(creat_info_slot.data, -creat_data.Unit_count);//在背包内删除该零件
                Creat_table_Slot[creat_info_slot.Point_ID].Init_Slot(creat_info_slot.data, creat_data.Unit_count);//在创建槽创建该零件
                add_Item_Count_temp++;
            }
        }
        if (add_Item_Count_temp == creat_info_list.Count)
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Show_Creat");//显示制作按钮
            Prepear_Data = creat_data;

        }
        if (add_Item_Count_temp > 0)
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Show_Clear");//显示清除按钮
        }
    }
    /// <summary>
    /// 合成
    /// </summary>
    public void Creat_Weapon()
    {
        //清空合成槽
        Clear_Table(false);
        //添加武器
        if(Prepear_Data !=null )
        {
            SigleManger_Mono<Arrow_manager>.Instance.Add_Arrow_Count(Prepear_Data.Unit_count);
            // The same Unit_count serves as the per-part cost when staging and as the number of
            // arrows granted here.
            SigleManger<EventManager>.instatnce.InvokEvent<int>("Add_Slot", Prepear_Data.Unit_count);
            Prepear_Data = null;
        }
        if (Prepear_Aromr != null)
        {
            Add_Weapon(Prepear_Aromr, 1);
            SigleManger<EventManager>.instatnce.InvokEvent<Aromr_Data>("Creat_acm", Prepear_Aromr);
            Prepear_Aromr = null;
        }
        SigleManger_Mono<Audio_Manager>.Instance.Player_Audio("Creat");
        //存档
        Save_Data();
    }

    /// <summary>
    /// The equipment view and the crafting view are exclusive: each shows one of the bag and weapon
    /// containers and hides the other, and raises the matching show and hide events.
    /// </summary>
    public void Open_Equip_Panel()
    {
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Creat_table");
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_View_Panel");
        SigleManger<EventManager>.instatnce.InvokEvent("Show_Player_equip");
        Bag_table_Contain.SetActive(false);
        Weapon_Contain.SetActive(true);
    }

    public void Open_Creat_Panel()
    {
        SigleManger<EventManager>.instatnce.InvokEvent("Show_View_Panel");
        SigleManger<EventManager>.instatnce.InvokEvent("Show_Creat_table");
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Player_equip");
        Bag_table_Contain.SetActive(true);
        Weapon_Contain.SetActive(false);
    }

    /// <summary>
    /// 测试添加物品
    /// </summary>
    public void Test_add_item()
    {
        Update_Slot_dict(test_dict);
    }


    /// <summary>
    /// 读取本地数据
    /// </summary>
    public void Load_Save_Data()
    {
        if (SigleManger_Mono<SaveManager>.Instance.Load_item_Data()!=null)
            Update_Slot_dict(SigleManger_Mono<SaveManager>.Instance.Load_item_Data());
        if (SigleManger_Mono<SaveManager>.Instance.Load_Unequip_Aromr_data() != null)
        {
            foreach(KeyValuePair<Aromr_Data,int>  dt in SigleManger_Mono<SaveManager>.Instance.Load_Unequip_Aromr_data())
            {
                Debug.Log("load" + dt.Key.Aromr_name +"+" + dt.Value);
                Add_Weapon(dt.Key, dt.Value);
            }
        }
        SigleManger<EventManager>.instatnce.InvokEvent("Load_Equip_Data");
    }
    /// <summary>
    /// 读取本次零件缓存
    /// </summary>
    public void Load_Cur_Had_Data()
    {
        if (SigleManger_Mono<Item_Manager>.Instance.Cur_Had_Item == null) return;
        foreach (KeyValuePair<Item_Data, int> dt in SigleManger_Mono<Item_Manager>.Instance.Cur_Had_Item)
        {
            Change_Slot_dict(dt.Key, dt.Value);
        }
        SigleManger_Mono<Item_Manager>.Instance.Clear_Cur_Had_Item();
        // Sends the current arrow total with the event so listeners can refresh their display.
        SigleManger<EventManager>.instatnce.InvokEvent("Updata_Count", SigleManger_Mono<Arrow_manager>.Instance.Arrow_Count);
        SigleManger_Mono<SaveManager>.Instance.Save_Game_Data();
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    public void Save_Data()
    {
        Clear_Table(true);
        SigleManger_Mono<SaveManager>.Instance.Update_Save_item_Data(Slot_dic);
        List<Weapon_ston> Weapon_data = new List<Weapon_ston>(); 
        foreach (KeyValuePair<Aromr_Data,Weapon_Slot> dc in Cur_Aromr_dict)
        {
            // The constructor takes the armor id first and the count second.
            Weapon_ston Weapon_data_slot = new Weapon_ston(dc.Key.Aromr_Id, dc.Value.Weapon_count);
            Debug.Log(Weapon_data_slot.Aromr_Id.ToString() + "+" + Weapon_data_slot.count.ToString());
            Weapon_data.Add(Weapon_data_slot);
        }
        SigleManger_Mono<SaveManager>.Instance.Update_Unequip_Aromr_data(Weapon_data);
    }

    /// <summary>
    /// 按钮动画
    /// </summary>
    /// <param name="obj"></param>
    public void play_push_anim(GameObject obj)
    {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }
    public void play_Up_anim(GameObject obj)
    {
        obj.transform.localScale /= 0.8f;
    }
}

/// <summary>
/// A serializable pair of item id and count.
/// </summary>
[System.Serializable]
public class Item_slot//物品数据
{
    public int ID;
    public int Count;
    public Item_slot()
    { }
    public Item_slot(int item_id, int _count)
    {
        ID = item_id;
        Count = _count;
    }
}

/// <summary>
/// A serializable pair of armor id and count, built by Save_Data for SaveManager.
/// </summary>
[System.Serializable]
public class Weapon_ston//武器数据
{
    public int count;
    public int Aromr_Id;
    public Weapon_ston()
    { }
    public Weapon_ston(int _data, int _count)
    {
        count = _count;
        Aromr_Id = _data;
    }
}
