/*
 * Builds one crafting-table button for an armor piece chosen by material and equipment type. Awake
 * looks the piece up in the armor manager and copies its recipe and icon. Start counts recipe
 * entries per material and spawns one row per material. Pressing the button raises two hide events
 * and sends the recipe and the armor data to the creation manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Creat_Weapon_Slot : MonoBehaviour
{
    public Equip_type Weapon_type;
    public Material_type Weapon_mate;
    List<Creat_Info> Save_Creat_Info; //合成信息 
    public Dictionary<Material_type, int> creat_dict;

    public Image image;
    public Sprite empty;

    public GameObject Text_contain;
    private Aromr_Data Creat_Aromr;

    private void Awake()
    {
        creat_dict = new Dictionary<Material_type, int>();

        Save_Creat_Info = new List<Creat_Info>();


        // The key is the material enum name followed directly by the type enum name. On a miss,
        // the recipe list stays empty and Creat_Aromr stays null.
        if (SigleManger_Mono<Arom_Manager>.Instance.All_armor_Dict.TryGetValue(Weapon_mate.ToString()+Weapon_type.ToString(),out Aromr_Data Cur_Data))
        {
            Creat_Aromr = Cur_Data;

            Save_Creat_Info = Cur_Data._creat_info;

            image.sprite = Cur_Data.Icon;
        }

    }
  
    private void Start()
    {
        foreach (var item in Save_Creat_Info)
        {
            if (creat_dict.ContainsKey(item.mate_type))
            {
                // Every recipe entry adds a fixed 10, so a material listed three times shows 30.
                creat_dict[item.mate_type] += 10;
            }
            else
            {
                creat_dict.Add(item.mate_type, 10);
            }
        }
        foreach (var item in creat_dict)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/Creat_Table/Creat_info_text"), Text_contain.transform);

            Sprite Cur_icon = empty;

            foreach (var item_data in SigleManger_Mono<Item_Manager>.Instance.Item_dict)
            {
                if (item_data.Key == item.Key)
                {
                    Cur_icon = item_data.Value.Icon;
                    break;
                }
            }

            go.GetComponent<Creat_info_UI>().init_self(Cur_icon, item.Value.ToString());

        }
    }

    public void play_push_anim(GameObject obj)
    {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }

    public void play_Up_anim(GameObject obj)
    {
        obj.transform.localScale /= 0.8f;
    }

    public void Add_Creat_item()
    {

        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Creat");
        SigleManger<EventManager>.instatnce.InvokEvent("Hide_Clear");
        // Creat_Aromr is null here when the Awake lookup found nothing.
        SigleManger_Mono<Creat_Manager>.Instance.Update_Table(Save_Creat_Info, Creat_Aromr);
    }
}
