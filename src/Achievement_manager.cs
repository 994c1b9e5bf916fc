/*
 * A singleton that holds every achievement's state. Init_acm runs once; it stores the given list
 * and indexes it by acm_name, and until then Get_Achievement and add_acm_Count do nothing.
 * Get_Achievement unlocks an entry at once, while add_acm_Count lowers need_Count and unlocks at
 * zero. Both pass through complete_achievement, which shows a popup, adds a trophy and lowers
 * SaveManager's remaining count, then they save the table. Start subscribes handlers for crafting
 * and equipped-armor events.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement_manager : SigleManger_Mono<Achievement_manager>
{
    public List<Achievement_Data> acm_data_list;
    public Dictionary<string, Achievement_Data> acm_data_dict;

    public int wood_count;
    public int iron_count;
    public int gold_count;
    public int diamond_count;

    /// <summary>
    /// Set when a game ends with 10000 or more points. The next compare_Score reads it and clears
    /// it.
    /// </summary>
    public bool Last_Game_Score;

    public bool is_init;

    public override void Awake()
    {
        base.Awake();
    }
    private void OnDestroy()
    {
    }

    private void Start()
    {
        SigleManger<EventManager>.instatnce.AddEvent<Aromr_Data>("Creat_acm", Creat_acm);
        SigleManger<EventManager>.instatnce.AddEvent<Equip_Slot[]>("Arorm_acm", Arorm_acm);
        // Checked once, when this component starts.
        if (System.DateTime.Now.Hour == 13)
        {
            if (System.DateTime.Now.Minute == 14)
            {
                Get_Achievement(Achievement_Name._1314准时启);
            }
        }
    }

    public void Init_acm(List<Achievement_Data> acm_list)
    {
        if (is_init)
            return;
        is_init = true;
        acm_data_dict = new Dictionary<string, Achievement_Data>();
        acm_data_list = new List<Achievement_Data>();
        if (acm_data_list == null)
        {
            return;
        }
        // The caller's list is kept by reference. Achievement_Data is a class, so the dictionary
        // and list share the same objects, and changes to Is_get or need_Count show through both.
        acm_data_list = acm_list;
        SET_Value();
    }

    public void SET_Value()
    {
        foreach (var item in acm_data_list)
        {
            // Dictionary.Add throws on a duplicate acm_name, and it also throws if this is called
            // again on the same dictionary.
            acm_data_dict.Add(item.acm_name,item);
        }
    }

    /// <summary>
    /// Needs at least four entries in the order wood, iron, gold, diamond. A shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void Set_Cup(int[] cup_list)
    {
        wood_count = cup_list[0];
        iron_count = cup_list[1];
        gold_count = cup_list[2];
        diamond_count = cup_list[3];
    }

    /// <summary>
    /// An unknown name unlocks nothing but still saves the table. An entry that is already unlocked
    /// returns before saving.
    /// </summary>
    public void Get_Achievement(string acm_name)
    {
        if (acm_data_dict == null)
        {
            return;
        }
        if (acm_data_dict.ContainsKey(acm_name))
        {
            if (acm_data_dict[acm_name].Is_get)
                return;
            acm_data_dict[acm_name].Is_get = true;
            complete_achievement(acm_data_dict[acm_name]);
        }
        SigleManger_Mono<SaveManager>.Instance.Save_Acm_Table();
    }

    /// <summary>
    /// Example: need_Count 3 with count 1 becomes 2. Later, need_Count 1 with count 1 reaches 0, so
    /// the entry is unlocked and pinned at 0. Entries whose need_Count is already zero or less are
    /// ignored without saving.
    /// </summary>
    public void add_acm_Count(string acm_name,int count)
    {
        if (acm_data_dict == null)
        {
            return;
        }
        if (acm_data_dict.ContainsKey(acm_name))
        {
            if (acm_data_dict[acm_name].need_Count <= 0)
                return;
            if (acm_data_dict[acm_name].need_Count - count <= 0)
            {
                acm_data_dict[acm_name].Is_get = true;
                acm_data_dict[acm_name].need_Count = 0;
                complete_achievement(acm_data_dict[acm_name]);
            }
            else
            {
                acm_data_dict[acm_name].need_Count -= count;
            }
        }
        SigleManger_Mono<SaveManager>.Instance.Save_Acm_Table();
    }

    public void complete_achievement(Achievement_Data data)
    {
        // When SaveManager's remaining count is already 0, no popup or trophy follows. Is_get has
        // still been set by the caller.
        if (SigleManger_Mono<SaveManager>.Instance.acm_data.Achievement_Count == 0)
        {
            return;
        }
        Show_Achievement(data);
        switch (data.acm_reward)
        {
            case Cup_type.木头奖杯:
                wood_count++;
                break;
            case Cup_type.铁质奖杯:
                Debug.Log("iron");
                iron_count++;
                break;
            case Cup_type.黄金奖杯:
                gold_count++;
                break;
            case Cup_type.钻石奖杯:
                diamond_count++;
                break;
            default:
                break;
        }
        // Example: a remaining count of 1 drops to 0 here, which sets Is_Get_All_Acm and raises
        // Show_Skin_btn.
        SigleManger_Mono<SaveManager>.Instance.acm_data.Achievement_Count--;
        if (SigleManger_Mono<SaveManager>.Instance.acm_data.Achievement_Count == 0)
        {
            SigleManger_Mono<SaveManager>.Instance.acm_data.Is_Get_All_Acm = true;
            SigleManger<EventManager>.instatnce.InvokEvent("Show_Skin_btn");
        }
    }

    public void Show_Achievement(Achievement_Data data)
    {
        // GameObject.Find needs an active object named "Canvas" in the scene.
        SigleManger<PoolManager>.instatnce.spwnObj("UI/Achievement_panel/ACM_Show", GameObject.Find("Canvas").transform).
                GetComponent<Achievement_Show_ui>().Init_Self(data.acm_Icon,data.acm_name);
        // Achievement_Panel listens for this event and redraws its trophy counts.
        SigleManger<EventManager>.instatnce.InvokEvent("Update_Cup_count");
    }

    /// <summary>
    /// Counts a crafted Foot or Sword piece toward its achievement. It then removes the matching
    /// equip_name from the save's Unloc_equip_list. Removing the last entry unlocks the achievement
    /// for crafting every listed piece.
    /// </summary>
    public void Creat_acm(Aromr_Data data)
    {
        switch (data.Equip_Point)
        {
            case Equip_type.Foot:
                add_acm_Count(Achievement_Name.粥吧老哥,1);
                break;
            case Equip_type.Sword:
                add_acm_Count(Achievement_Name.大剑冢,1);
                break;
        }
        SigleManger_Mono<SaveManager>.Instance.Save_Acm_Table();

        // An empty list returns early, so the crafting-everything achievement is not granted
        // again.
        if (SigleManger_Mono<SaveManager>.Instance.acm_data.Unloc_equip_list.Count == 0)
            return;
        Equip_detail dt = null;
        foreach (var item in SigleManger_Mono<SaveManager>.Instance.acm_data.Unloc_equip_list)
        {
            // Both names follow the material-then-slot format, such as "IronFoot", so a plain
            // string compare finds the piece.
            if(data.Aromr_name == item.equip_name)
            {
                dt = item;
                break;
            }
        }
        if (dt != null)
        {
            SigleManger_Mono<SaveManager>.Instance.acm_data.Unloc_equip_list.Remove(dt);
            if (SigleManger_Mono<SaveManager>.Instance.acm_data.Unloc_equip_list.Count == 0)
            {
                Get_Achievement(Achievement_Name.血肉苦弱机械飞升);
            }
        }
        SigleManger_Mono<SaveManager>.Instance.Save_Acm_Table();
    }
    public void Save_equip_list()
    {

    }

    /// <summary>
    /// Needs at least one slot. Every slot must hold armor with a non-zero Aromr_value of the same
    /// material as slot 0, or the method returns without an award. For example, four slots all
    /// holding Wood grant the wooden-set achievement.
    /// </summary>
    public void Arorm_acm(Equip_Slot[] arom_list)
    {
        if(arom_list[0].Equip_aromr == null)
        {
            return;
        }
        Material_type mt = arom_list[0].Equip_aromr.material;
        for (int i = 0; i < arom_list.Length; i++)
        {
            if (arom_list[i].Equip_aromr == null || arom_list[i].Equip_aromr.Aromr_value == 0)
            {
                return;
            }
            if (arom_list[i].Equip_aromr.material != mt)
            {
                return;
            }
        }
        switch (mt)
        {
            case Material_type.Wood:
                Get_Achievement(Achievement_Name._123木头人);
                Debug.Log("ddd");
                break;
            case Material_type.Iron:
                Get_Achievement(Achievement_Name.IamIronMan);
                Debug.Log("ddd");
                break;
            case Material_type.Gold:
                Get_Achievement(Achievement_Name.黄金矿工);
                Debug.Log("ddd");
                break;
            case Material_type.Diamond:
                Get_Achievement(Achievement_Name.钻石恒久远);
                Debug.Log("ddd");
                break;

        }
    }
    
    /// <summary>
    /// Example: a game scoring 12000 sets the flag, and a next game scoring 800 unlocks the award
    /// and clears the flag. A next game scoring 5000 just clears it. Because the flag is cleared
    /// before the 10000 check, two high games in a row keep it set.
    /// </summary>
    public void compare_Score(int cur_score)
    {
        if (Last_Game_Score)
        {
            if(cur_score <= 1000)
            {
                Get_Achievement(Achievement_Name.以前是以前现在时现在);
            }
            Last_Game_Score = false;
        }
        if(cur_score >= 10000)
        {
            Last_Game_Score = true;
        }
    }
}
