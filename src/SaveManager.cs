/*
 * Keeps the player's inventory, equipped armour and unequipped stones in memory and converts them
 * to and from a Game_Data record written by File_Save; achievements go to a separate "Achievement"
 * file. Init_Save_manager must run before loading, because it creates the collections and loads
 * the item and armour tables that the ID lookups scan. Loading either rebuilds the collections
 * from the file or starts a new game. Saving fires "Save_Data" first, then flattens the
 * collections into game_data and writes it, including on application quit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaveManager : SigleManger_Mono<SaveManager>
{
    [SerializeField]
    private string Save_name;
    //仓库物品储存
    public Dictionary <Item_Data,int> Save_item_Data;
    //装备装载储存
    public List<Aromr_Data> Save_Equip_Aromr_data;
    //未装备装条储存
    public List<ISaveManager> Isave_list;
    public List<Weapon_ston> Save_Unequip_Aromr_data;
    //游戏内数据
    public Game_Data game_data;
    public Acm_Data acm_data;

    private File_Save file_save;
    private File_Save acm_save;
    private item_Table All_item_data;
    private Aromr_table All_aromr_data;

    /// <summary>
    /// Resets the in-memory collections and opens both save files under persistentDataPath.
    /// </summary>
    public void Init_Save_manager ()
    {
        Save_item_Data = new Dictionary<Item_Data, int>();
        Save_Equip_Aromr_data = new List<Aromr_Data>();
        Save_Unequip_Aromr_data = new List<Weapon_ston> ();
        file_save = new File_Save(Application.persistentDataPath,Save_name);
        acm_save = new File_Save(Application.persistentDataPath,"Achievement");
        All_item_data = Resources.Load<item_Table>("Data/Item_Table");
        All_aromr_data = Resources.Load<Aromr_table>("Data/Aromr_table");
    }

    /// <summary>
    /// These setters store the caller's collection reference in place of the current one.
    /// </summary>
    public void Update_Save_item_Data(Dictionary < Item_Data, int> Update_data)
    {
        Save_item_Data = Update_data;
    }

    public void Update_Save_Equip_Aromr_data (List<Aromr_Data> Update_data)
    {
        Save_Equip_Aromr_data = Update_data;
    }
    public void Update_Unequip_Aromr_data (List<Weapon_ston> _Update_data)
    {
        Save_Unequip_Aromr_data = _Update_data;
    }

    public void Save_Auido_Setting (float SXF,float BGM)
    {
        game_data.SXF_Volume = SXF;
        game_data.BGM_Volume = BGM;
    }
    #region 读档读取部分
    /// <summary>
    /// Empty collections come back as null, so callers must treat null as nothing saved.
    /// </summary>
    public Dictionary <Item_Data ,int >Load_item_Data ()
    {
        if (Save_item_Data.Count == 0)
        {
            return null;
        }
        return Save_item_Data;
    }
    
    public List <Aromr_Data > Load_Equip_Aromr_data ()
    {
        if (Save_Equip_Aromr_data.Count == 0)
        {
            return null;
        }
        return Save_Equip_Aromr_data;
    }

    public Dictionary <Aromr_Data , int> Load_Unequip_Aromr_data ()
    {
        if (Save_Unequip_Aromr_data.Count == 0 )
        {
            return null;
        }
        Dictionary <Aromr_Data , int> Unequip_Dict = new Dictionary<Aromr_Data , int>();
        foreach (var item in Save_Unequip_Aromr_data)
        {
            // Each stone becomes an entry keyed by its armour data, so two stones with the same
            // Aromr_Id make Add throw on the duplicate key.
            Unequip_Dict.Add(ID_to_Aromr(item.Aromr_Id), item.count);
        }
        return Unequip_Dict;
    }
    #endregion
    //储存游戏数据
    public void Save_Game_Data ()
    {
        // Listeners on "Save_Data" run first, so anything they push through the Update_ setters is
        // included in the write below.
        SigleManger<EventManager>.instatnce.InvokEvent("Save_Data");
        // The saved lists are rebuilt from scratch: equipped armour as IDs, stones as they are,
        // and items as ID and count slots.
        game_data.Equip_Aromr.Clear();
        foreach (var item in Save_Equip_Aromr_data )
        {
            game_data.Equip_Aromr.Add(item.Aromr_Id);
        }
        game_data.UnEquip_Aromr.Clear();
        foreach (var item in Save_Unequip_Aromr_data)
        {
            game_data.UnEquip_Aromr.Add(item);
        }
        game_data.item_list.Clear();
        foreach (var item in Save_item_Data )
        {
            Item_slot slot = new Item_slot(item.Key.Item_Id, item.Value);
            game_data.item_list.Add(slot);
        }
        game_data.Arrow_Count = Arrow_manager.Instance.Arrow_Count;
        file_save.Save(game_data);
    }

    /// <summary>
    /// Writes game_data as it stands, without rebuilding it from the in-memory collections.
    /// </summary>
    public void Shot_Save_Data ()
    {
        file_save.Save (game_data);
    }

    public void Save_Acm_Table ()
    {
        // Cup slots 0 to 3 hold the wood, iron, gold and diamond counts; Acm_Data creates the
        // array with exactly four entries.
        acm_data.Cup_List[0] = Achievement_manager.Instance.wood_count;
        acm_data.Cup_List[1] = Achievement_manager.Instance.iron_count;
        acm_data.Cup_List[2] = Achievement_manager.Instance.gold_count;
        acm_data.Cup_List[3] = Achievement_manager.Instance.diamond_count;
        acm_data.acm_info_list.Clear();

        foreach (var item in Achievement_manager.Instance.acm_data_dict )
        {
            acm_data.acm_info_list.Add(item.Value);
        }
        acm_save.Save_acm(acm_data);
    }
    //读取游戏数据
    public void Load_Game_Data ()
    {
        // No save file means a new game, which builds defaults but writes nothing until the next
        // save.
        if (file_save.Load() == null)
        {
            Debug.Log("New_game");
            New_Game();
            return;
        }
        game_data = file_save.Load();
        // Clearing Is_NewGame makes Ground_Manager start from the normal initial block instead of
        // the guide block.
        game_data.Is_NewGame = false;
        acm_data = acm_save.Load_acm ();
        // If no achievement data is loaded, fresh data is built from the achievement table.
        if (acm_data ==null )
        {
            Init_Acm_Data();
        }
        Achievement_manager.Instance.Init_acm(acm_data.acm_info_list);
        Achievement_manager.Instance.Set_Cup(acm_data.Cup_List);
        // Each material's equipment list is sent through "Load_Equip_dict" together with its
        // Material_type.
        SigleManger<EventManager>.instatnce.InvokEvent("Load_Equip_dict", acm_data.wood,Material_type.Wood);
        SigleManger<EventManager>.instatnce.InvokEvent("Load_Equip_dict", acm_data.iron,Material_type.Iron);
        SigleManger<EventManager>.instatnce.InvokEvent("Load_Equip_dict", acm_data.gold,Material_type.Gold);
        SigleManger<EventManager>.instatnce.InvokEvent("Load_Equip_dict", acm_data.diamond,Material_type.Diamond);

        // Entries are appended to the collections created by Init_Save_manager, and a repeated
        // item ID makes Add throw.
        foreach (var item in game_data.item_list )
        {
            Save_item_Data.Add(ID_to_Item(item.ID), item.Count);
        }
        foreach (var item in game_data.Equip_Aromr )
        {
            Save_Equip_Aromr_data.Add(ID_to_Aromr(item));
        }
        //将武器库存的信息转化为武器数量储存
        foreach (var item in game_data.UnEquip_Aromr )
        {
            Save_Unequip_Aromr_data.Add(item);
        }
        Arom_Manager.Instance.Set_Cur_Player_Aromr(Save_Equip_Aromr_data);
        Arrow_manager.Instance.Arrow_Count = game_data.Arrow_Count;
    }
    //开启新存档
    public void New_Game ()
    {
        // A fresh Game_Data has Is_NewGame true and volumes of 0.7. Init_Acm_Data must run before
        // Init_acm reads its list.
        game_data = new Game_Data();
        Init_Acm_Data();

        Achievement_manager.Instance.Init_acm(acm_data.acm_info_list);
        // Every armour in the table adds one Equip_detail, built from its equip point and
        // material, to the locked list.
        foreach (var item in Resources.Load<Aromr_table>("Data/Aromr_table").Aromr_list )
        {
            Equip_detail equip = new Equip_detail (item.Equip_Point, item.material);
            acm_data.Unloc_equip_list.Add(equip );
        }
        game_data.version = Application.version;
    }

    public void Init_Acm_Data  ()
    {
        acm_data = new Acm_Data();
        // The list is the loaded table asset's own list reference, and Achievement_Count is its
        // length.
        acm_data.acm_info_list = Resources.Load<Achievement_Table>("Data/Achievement_Table").acm_list;
        acm_data.Achievement_Count = acm_data.acm_info_list.Count;
    }

    /// <summary>
    /// Linear scan of the armour table that returns null for an unknown ID. As a side effect, it
    /// sets Have_Bow when the match is named Wood followed by Bow.
    /// </summary>
    public Aromr_Data ID_to_Aromr (int ID)
    {
        foreach(var item in All_aromr_data.Aromr_list )
        {
            if (ID == item.Aromr_Id)
            {
                if (item.Aromr_name == Material_type.Wood.ToString() + Equip_type.Bow.ToString() )
                {
                    Arrow_manager.Instance.Have_Bow = true;
                }
                return item;
            }
        }
        return null;
    }

    public Aromr_Data weapon_ston_to_Aromr (Weapon_ston ston)
    {
        foreach(var item in All_aromr_data.Aromr_list )
        {
            if (ston.Aromr_Id == item.Aromr_Id)
            {
                if (item.Aromr_name == Material_type.Wood.ToString() + Equip_type.Bow.ToString() )
                {
                    Arrow_manager.Instance.Have_Bow = true;
                }
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan of the item table that returns null when no item has the ID.
    /// </summary>
    public Item_Data ID_to_Item (int ID)
    {
        foreach (var item in All_item_data.item_list )
        {
            if (ID == item.Item_Id)
            {
                return item;
            }
        }
        return null;
    }

    private void OnApplicationQuit()
    {
        Save_Game_Data ();
    }

    public List <ISaveManager> Find_All_Isave ()
    {
        // Collects every active MonoBehaviour in the loaded scenes that implements ISaveManager.
        return new List<ISaveManager>(FindObjectsOfType< MonoBehaviour > ().OfType<ISaveManager>());
    }
}
/// <summary>
/// Serialised save record whose constructor defaults describe a brand-new game.
/// </summary>
[System.Serializable]
public class Game_Data 
{
    //游戏版本
    public string version;
    //仓库信息
    public List<Item_slot> item_list;
    //未装备信息
    public List<Weapon_ston> UnEquip_Aromr;
    //已装备信息
    public List<int> Equip_Aromr;
    //箭数量
    public int Arrow_Count;
    //音乐音量
    public float SXF_Volume;
    public float BGM_Volume;
    //战士单双击设定
    public bool isClick;
    //判断是否开启新游戏
    public bool Is_NewGame;
    public List <Score_info >score_info;
    public skin_type Cur_skin;
    public Game_Data ()
    {
        item_list = new List<Item_slot>();
        score_info = new List<Score_info>();
        UnEquip_Aromr = new List<Weapon_ston> ();
        Equip_Aromr = new List<int> ();
        Arrow_Count = 0;
        BGM_Volume = 0.7f;
        SXF_Volume = 0.7f;
        isClick = false;
        Cur_skin = skin_type.steve;
        Is_NewGame = true;
    }
}
//成就储存
[System.Serializable]
public class Acm_Data 
{
    //所有的已经存在的成就信息
    public List<Achievement_Data> acm_info_list;
    //未解锁装备信息
    public List<Equip_detail > Unloc_equip_list;
    //木青铜金钻分配的装备
    public List <Equip_type > wood;
    public List <Equip_type > iron;
    public List <Equip_type > gold;
    public List <Equip_type > diamond;
    //成就数量
    public int Achievement_Count;
    public bool Is_Get_All_Acm;
    //杯子数量
    public int[] Cup_List;
    /// <summary>
    /// Starts with empty lists and a four-slot Cup_List to match the cup indices used when saving.
    /// </summary>
    public Acm_Data ()
    {
        acm_info_list = new List<Achievement_Data> ();
        Unloc_equip_list = new List<Equip_detail> ();
        Is_Get_All_Acm = false;
        wood = new List<Equip_type> ();
        iron = new List<Equip_type > ();
        gold = new List<Equip_type > ();
        diamond = new List<Equip_type > ();
        Cup_List = new int[4]; 
    }

}
