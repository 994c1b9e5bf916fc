/*
 * The achievement list screen. Start fills the four trophy counters and spawns one pooled slot per
 * entry in Achievement_manager.acm_data_list, keyed by name. It then deactivates the container and
 * returns every slot under it to the pool. Refresh_Panel unmasks slots whose data is unlocked.
 * Close_panel returns the slots to the pool and raises Open_Setting_panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Achievement_Panel : MonoBehaviour
{
    public GameObject Achievement_contain;
    /// <summary>
    /// Keyed by acm_name. It is null until Start runs Spwn_All_acm, and each call to Spwn_All_acm
    /// replaces it.
    /// </summary>
    public Dictionary<string, Achievement_Slot> acm_slot_dict;

    public Text wood_cup;
    public Text iron_cup;
    public Text gold_cup;
    public Text diamond_cup;


    /// <summary>
    /// Subscribes once, and unsubscribes in OnDestroy.
    /// </summary>
    private void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("Update_Cup_count", Update_Cup_count);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Update_Cup_count", Update_Cup_count);
    }

    private void Start()
    {
        Update_Cup_count();
        Spwn_All_acm();
        Achievement_contain.SetActive(false);
        // Passing true includes inactive children. This is needed because the container was
        // deactivated on the line before.
        Achievement_Slot[] slots = Achievement_contain.GetComponentsInChildren<Achievement_Slot>(true);
        foreach (var item in slots)
        {
            SigleManger<PoolManager>.instatnce.PushObj(item.name, item.gameObject);
        }
    }


    public void Update_Cup_count()
    {
        // A count of zero shows empty text rather than "0".
        wood_cup.text = SigleManger_Mono<Achievement_manager>.Instance.wood_count == 0 ? "" : SigleManger_Mono<Achievement_manager>.Instance.wood_count.ToString();
        iron_cup.text = SigleManger_Mono<Achievement_manager>.Instance.iron_count == 0 ? "" : SigleManger_Mono<Achievement_manager>.Instance.iron_count.ToString();
        gold_cup.text = SigleManger_Mono<Achievement_manager>.Instance.gold_count == 0 ? "" : SigleManger_Mono<Achievement_manager>.Instance.gold_count.ToString();
        diamond_cup.text = SigleManger_Mono<Achievement_manager>.Instance.diamond_count == 0 ? "" : SigleManger_Mono<Achievement_manager>.Instance.diamond_count.ToString();

    }

    public void Spwn_All_acm()
    {
        acm_slot_dict = new Dictionary<string, Achievement_Slot>();
        foreach (var item in SigleManger_Mono<Achievement_manager>.Instance.acm_data_list)
        {
            Achievement_Slot ct = SigleManger<PoolManager>.instatnce.spwnObj("UI/Achievement_panel/Acm_Item", Achievement_contain.transform).
                GetComponent<Achievement_Slot>();
            ct.Init_Slot(item);
            // Dictionary.Add throws if two entries share an acm_name.
            acm_slot_dict.Add(item.acm_name,ct);
        }
    }
    public void Close_panel()
    {
        // Guards against Close_panel running before Start has built the dictionary.
        if(acm_slot_dict != null)
        {
            foreach (var item in acm_slot_dict)
            {
                SigleManger<PoolManager>.instatnce.PushObj(item.Value.name, item.Value.gameObject);
            }
        }
        SigleManger<EventManager>.instatnce.InvokEvent("Open_Setting_panel");
    }


    public void Refresh_Panel()
    {
        if (acm_slot_dict == null)
            return;
        foreach (var item in SigleManger_Mono<Achievement_manager>.Instance.acm_data_list)
        {
            // Slots are only ever unlocked here and never re-masked. Names with no slot are
            // skipped.
            if (acm_slot_dict.ContainsKey(item.acm_name) && item.Is_get)
            {
                acm_slot_dict[item.acm_name].Unlock_Slot();
            }
        }
    }
}
