/*
 * Holds the equipment slots of the creation screen and links them to saving, the armor manager and
 * the posed character. Awake maps each equipment type to one slot and subscribes to the show,
 * hide, load, equip, apply and save events. Equip_Aromr_To_Slot puts armor into a slot and dresses
 * the character, and Load_Equip_Data fills the slots from the save. Set_Aromr_Value and
 * Save_Equip_Data read the occupied slots back out. A slot counts as empty when it has no armor
 * data or its icon is Creat_Manager's empty icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player_Equip_Panel : MonoBehaviour
{
    /// <summary>
    /// Built in Awake, right after the listeners are added, with one slot per Equip_type.
    /// </summary>
    public Dictionary<Equip_type, Equip_Slot> Equip_dict;

    public GameObject Equip_Contain_1;
    public GameObject Equip_Contain_2;

    void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent("Hide_Player_equip", Hide_Player_equip);
        SigleManger<EventManager>.instatnce.AddEvent("Show_Player_equip", Show_Player_equip);
        SigleManger<EventManager>.instatnce.AddEvent("Load_Equip_Data", Load_Equip_Data);
        SigleManger<EventManager>.instatnce.AddEvent<Aromr_Data>("Equip_Aromr_To_Slot", Equip_Aromr_To_Slot);
        SigleManger<EventManager>.instatnce.AddEvent("Set_Aromr_Value", Set_Aromr_Value);
        SigleManger<EventManager>.instatnce.AddEvent("Save_Data", Save_Equip_Data);

        Equip_dict = new Dictionary<Equip_type, Equip_Slot>();
        // Slots under Equip_Contain_1 are read first, and only the first slot found for a type is
        // kept, so a repeated type in either container is ignored.
        foreach (var item in Equip_Contain_1.GetComponentsInChildren<Equip_Slot>())
        {
            if (!Equip_dict.ContainsKey(item.equip_type))
            {
                Equip_dict.Add(item.equip_type, item);
            }
        }

        foreach (var item in Equip_Contain_2.GetComponentsInChildren<Equip_Slot>())
        {
            if (!Equip_dict.ContainsKey(item.equip_type))
            {
                Equip_dict.Add(item.equip_type, item);
            }
        }
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Hide_Player_equip", Hide_Player_equip);
        SigleManger<EventManager>.instatnce.RemoveEvent("Show_Player_equip", Show_Player_equip);
        SigleManger<EventManager>.instatnce.RemoveEvent("Load_Equip_Data", Load_Equip_Data);
        SigleManger<EventManager>.instatnce.RemoveEvent<Aromr_Data>("Equip_Aromr_To_Slot", Equip_Aromr_To_Slot);
        SigleManger<EventManager>.instatnce.RemoveEvent("Set_Aromr_Value", Set_Aromr_Value);
        SigleManger<EventManager>.instatnce.RemoveEvent("Save_Data", Save_Equip_Data);
    }

    private void Start()
    {
        
    }

    public void Equip_Aromr_To_Slot(Aromr_Data data)
    {
        if (Equip_dict.TryGetValue(data.Equip_Point, out Equip_Slot slot))
        {
            // A slot that already holds armor is emptied with Remove_Weapon before the new armor
            // goes in; an empty slot is filled directly.
            if (slot.Equip_aromr == null || slot.Icon.sprite == SigleManger_Mono<Creat_Manager>.Instance.empty_icon)
            {
                slot.Equip_Weapon(data);
            }
            else 
            {
                slot.Remove_Weapon();
                slot.Equip_Weapon(data);
            }

            // Only the slots under Equip_Contain_1 are sent with the Arorm_acm event, not those of
            // the second container.
            SigleManger<EventManager>.instatnce.InvokEvent<Equip_Slot[]>("Arorm_acm",Equip_Contain_1.GetComponentsInChildren<Equip_Slot>());
            SigleManger_Mono<player_idel>.Instance.Show_Armor(data);
        }
    }

    public void Set_Aromr_Value()
    {
        List<Aromr_Data> tem =new List<Aromr_Data>();
        // Empty slots are skipped, so the list holds only worn armor and may be empty.
        foreach (var item in Equip_dict)
        {
            if (item.Value.Equip_aromr == null || item.Value.Icon.sprite == SigleManger_Mono<Creat_Manager>.Instance.empty_icon)
                continue;
 
            tem.Add(item.Value.Equip_aromr);
        }

        SigleManger_Mono<Arom_Manager>.Instance.Set_Cur_Player_Aromr(tem);
    }

    public void Load_Equip_Data()
    {
        // With no saved data the panel is hidden and every slot is left as it was.
        if (SigleManger_Mono<SaveManager>.Instance.Load_Equip_Aromr_data() == null)
        {
            gameObject.SetActive(false);
            return;
        }

        foreach (var item in SigleManger_Mono<SaveManager>.Instance.Load_Equip_Aromr_data())
        {
            if (item == null)
                continue;

            if (Equip_dict.TryGetValue(item.Equip_Point, out Equip_Slot slot))
            {
                // Both branches call Set_Weapon; a slot that already shows an icon only logs its
                // sprite name first.
                if (slot.Icon.sprite == SigleManger_Mono<Creat_Manager>.Instance.empty_icon)
                {
                    slot.Set_Weapon(item);
                }
                else
                {
                    Debug.Log(slot.Icon.sprite.name);
                    slot.Set_Weapon(item);
                }
            }
        }

        // After loading, each slot whose icon is not the empty icon dresses the character, and the
        // panel ends hidden either way.
        foreach (var item in Equip_dict)
        {
            if (item.Value.Icon.sprite == SigleManger_Mono<Creat_Manager>.Instance.empty_icon)
                continue;

            SigleManger_Mono<player_idel>.Instance.Show_Armor(item.Value.Equip_aromr);
        }
        gameObject.SetActive(false);
    }

    public void Save_Equip_Data()
    {
        List<Aromr_Data> tem =new List<Aromr_Data>();
        // With no slots, an empty list is saved first.
        if(Equip_dict==null || Equip_dict.Count<1)
        {
            SigleManger_Mono<SaveManager>.Instance.Update_Save_Equip_Aromr_data(tem);
        }
        // Have_Bow is reset and set again only when an occupied Bow slot is found, so removing the
        // bow clears the flag at the next save; Game_State_Info hides the arrow display while it
        // is false.
        SigleManger_Mono<Arrow_manager>.Instance.Have_Bow = false;
        foreach (var item in Equip_dict)
        {
            if (item.Value.Equip_aromr == null || item.Value.Icon.sprite == SigleManger_Mono<Creat_Manager>.Instance.empty_icon)
                continue;
            if (item.Value.Equip_aromr.Equip_Point == Equip_type.Bow)
            {
                SigleManger_Mono<Arrow_manager>.Instance.Have_Bow= true;
            }
            tem.Add(item.Value.Equip_aromr);
        }

        SigleManger_Mono<SaveManager>.Instance.Update_Save_Equip_Aromr_data(tem);
    }
    public void Hide_Player_equip()
    {
        gameObject.SetActive(false);
    }
    public void Show_Player_equip()
    {
        gameObject.SetActive(true);
    }
}
