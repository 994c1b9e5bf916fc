/*
 * Shows the player's armor durability as fill bars, one icon per equipment slot. init_self gathers
 * the background and icon Images from two containers and pairs each icon with an Aromr_info keyed
 * by its GameObject name. It then seeds each slot from the Arom_Manager's current armor list and
 * hides slots that have no armor. After that, each "Update_Aromr_Info" event carrying an
 * Equip_type lowers that slot's count and shrinks its fill. Icon and background object names must
 * equal the Equip_type names, or matching and hiding find nothing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Aromr_Bar : MonoBehaviour
{
    public GameObject Aromr_Icon_contain;
    public GameObject Aromr_Back_contain;
    public List<Image> back_list;
    public List<Image> Aromr_Icon_list;
    public List<Aromr_info> Aromr_Info_list;
    /// <summary>
    /// Makes init_self build the lists once, whether it is reached from Awake or lazily from
    /// Update_Aromr_Info.
    /// </summary>
    bool Isinit;
    private void Awake() { 
        init_self();
        // OnDestroy removes this subscription with the same method group, so the event manager
        // keeps no handler for a destroyed bar.
        SigleManger<EventManager>.instatnce.AddEvent<Equip_type>("Update_Aromr_Info", Update_Aromr_Info);
    }

    private void OnDestroy() {
        SigleManger<EventManager>.instatnce.RemoveEvent<Equip_type>("Update_Aromr_Info", Update_Aromr_Info);
    }

    public void init_self() {
        if (Isinit) {
            return;
        }
        Isinit = true;
        back_list = new List<Image>();
        Aromr_Info_list = new List<Aromr_info>();
        Aromr_Icon_list = new List<Image>();
        // GetComponentsInChildren fills the given lists and also includes an Image on the
        // container object itself, so a container with its own Image adds one more entry.
        Aromr_Back_contain.GetComponentsInChildren<Image>(back_list);
        Aromr_Icon_contain.GetComponentsInChildren<Image>(Aromr_Icon_list);      
        foreach(Image item in Aromr_Icon_list) {
            Aromr_Info_list.Add(new Aromr_info(item.name,item));
        }
        // With no armor data at all, every slot is hidden. Otherwise a slot is filled only if some
        // Aromr_Data has an Equip_Point whose name equals the icon's name.
        if (SigleManger_Mono<Arom_Manager>.Instance.Cur_Player_Armor==null|| SigleManger_Mono<Arom_Manager>.Instance.Cur_Player_Armor.Count<1) {
            foreach (Aromr_info item in Aromr_Info_list) {
                Hide_Aromr(item.Aromr_type);
            }
        } else {
            foreach (Aromr_info item in Aromr_Info_list) {
                foreach (Aromr_Data data in SigleManger_Mono<Arom_Manager>.Instance.Cur_Player_Armor) {
                    if (item.Aromr_type == data.Equip_Point.ToString()) {
                        // set_max_Value also resets the current value to the maximum, so every
                        // matched slot starts full.
                        item.set_max_Value(data.Aromr_value);
                        item.Set_Aromr_Color(data.material);
                    }
                }
                // Unmatched slots keep the maximum of 0 left by the two-argument constructor and
                // are hidden.
                if (item.Aromr_max_value == 0) {
                    Hide_Aromr(item.Aromr_type);
                }
            }
        }
    }

    public void Update_Aromr_Info(Equip_type Aromr_point) {
        if (Aromr_Info_list==null) {
            init_self();
        }
        foreach (Aromr_info item in Aromr_Info_list) {
            if (Aromr_point.ToString() == item.Aromr_type) {
                // Each event removes one point, and the fill is current over maximum: with a
                // maximum of 4, one hit gives 3/4 = 0.75.
                item.Aromr_Cur_Value--;
                item.Aromr_Icon.fillAmount =(float)item.Aromr_Cur_Value / item.Aromr_max_value;
                if (item.Aromr_max_value == 0) {
                    Hide_Aromr(item.Aromr_type);
                }
            }
        }
    }

    /// <summary>
    /// Hides both the icon and the background whose names equal the slot name. The Images stay in
    /// the lists; only their GameObjects are deactivated.
    /// </summary>
    public void Hide_Aromr(string Aromr_point) {
        foreach (Aromr_info item in Aromr_Info_list) {
            if (item.Aromr_type == Aromr_point) {
                item.Aromr_Icon.gameObject.SetActive(false);
            }
        }
        foreach (Image item in back_list) {
            if (item.name==Aromr_point) {
                item.gameObject.SetActive(false);
            }
        }
    }
}


/// <summary>
/// Per-slot durability record: Aromr_type is the slot name, Aromr_Cur_Value counts down from
/// Aromr_max_value, and Aromr_Icon is the Image whose fill shows the ratio.
/// </summary>
[System.Serializable]
public class Aromr_info {
    public string Aromr_type;
    public int Aromr_max_value;
    public int Aromr_Cur_Value;
    public Image Aromr_Icon;

    public Aromr_info(string at, int amv, Image ai) {
        Aromr_type = at;
        Aromr_max_value = amv;
        Aromr_Icon = ai;
    }

    public Aromr_info(string at, Image ai) {
        Aromr_type = at;
        Aromr_Icon = ai;
    }

    /// <summary>
    /// Tints the icon by armor material. A material outside the four listed cases falls back to
    /// white.
    /// </summary>
    public void Set_Aromr_Color(Material_type mate_type) {
        if (Aromr_Icon == null) {
            return;
        }
        Color temp;
        switch (mate_type) {
            case Material_type.Wood:
                temp = Armor_Color.wood;
                break;
            case Material_type.Iron:
                temp = Armor_Color.Iron;
                break;
            case Material_type.Gold:
                temp = Armor_Color.gold;
                break;
            case Material_type.Diamond:
                temp = Armor_Color.diamond;
                break;
            default:
                temp = Color.white;
                break;
        }
        Aromr_Icon.color = temp;
    }

    public void set_max_Value(int value) {
        Aromr_max_value = value;
        Aromr_Cur_Value = value;
    }

}

/// <summary>
/// Channels are given as 0–255 values divided by 255 to fit Unity's 0–1 color range, e.g. 224/255 ≈
/// 0.88 for the wood red channel.
/// </summary>
public class Armor_Color {
    public static Color wood = new Color(224.0f / 255.0f, 178.0f / 255.0f, 100.0f / 255.0f);
    public static Color Iron=Color.white;
    public static Color gold = new Color(255.0f/255.0f, 221.0f/255.0f, 0);
    public static Color diamond = new Color(126.0f/255.0f, 250.0f/255.0f, 1);
}
