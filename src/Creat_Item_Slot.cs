/*
 * Builds one crafting-table button for the item set in Creat_item. Awake copies that item's
 * recipe, unit count and icon from the item manager's dictionary. Start totals the recipe entries
 * by material and spawns one text-and-icon row per material under Text_contain. Pressing the
 * button raises two hide events and passes the recipe to the creation manager. Start reads the
 * list that Awake fills, so the order of the two matters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Creat_Item_Slot : MonoBehaviour
{
    public Creat_name Creat_item;
    public Creat_Data Creat_info;//创作 table 对应的 data
    public List<Creat_Info> Save_Creat_Info; //合成信息 

    /// <summary>
    /// Total amount shown per material type. Each recipe entry adds unit_count, so two entries of
    /// one material with unit_count 5 show 10.
    /// </summary>
    public Dictionary<Material_type,int> creat_dict;

    public int unit_count;

    
    public Image image;
    public Sprite empty;

    public GameObject Text_contain;
    private void Awake()
    {
        
        Save_Creat_Info = new List<Creat_Info>();

        creat_dict = new Dictionary<Material_type, int>();

        // If no key matches Creat_item, Save_Creat_Info stays an empty list and Creat_info stays
        // unset, so Start spawns no rows.
        if (SigleManger_Mono<Item_Manager>.Instance.Creat_Item_dict != null)
        {
            foreach (var item in SigleManger_Mono<Item_Manager>.Instance.Creat_Item_dict)
            {
                if(Creat_item == item.Key)
                {
                    Creat_info = item.Value;

                    Save_Creat_Info = item.Value.Creat_info;

                    unit_count = item.Value.Unit_count;

                    image.sprite = item.Value.Icon;
                }
            }
        }
    }

    private void Start()
    {
        //创建 个 文本和 icon 
        foreach (var item in Save_Creat_Info)
        {
            if (creat_dict.ContainsKey(item.mate_type))
            {
                creat_dict[item.mate_type] += unit_count;
            }
            else
            {
                creat_dict.Add(item.mate_type, unit_count);
            }
        }
        foreach (var item in creat_dict)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/Creat_Table/Creat_info_text"), Text_contain.transform);

            Sprite Cur_icon = empty;

            // Searches the item dictionary one entry at a time for the material's icon; if nothing
            // matches, the empty sprite is kept.
            foreach (var item_data in SigleManger_Mono<Item_Manager>.Instance.Item_dict)
            {
                if(item_data.Key == item.Key)
                {
                    Cur_icon = item_data.Value.Icon;
                    break;
                }
            }

            go.GetComponent<Creat_info_UI>().init_self(Cur_icon,item.Value.ToString());

        }
    }

    public void play_push_anim(GameObject obj)
    {
        // Press shrinks the scale by 0.8 and release divides it back, so the two calls must come
        // in pairs or the scale keeps changing.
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
        SigleManger_Mono<Creat_Manager>.Instance.Update_Table(Save_Creat_Info, Creat_info);
    }
}
