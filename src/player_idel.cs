/*
 * Dresses the idle character model with a skin material loaded from Resources and with armor
 * pieces enabled by slot type. Show_Armor picks the child objects whose names match the armor's
 * material, disables the set previously shown for that slot, and enables the new one. Cur_Aromr
 * records which objects each slot currently has on. Skins change through the Show_Skin event, and
 * once from GameManager in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class player_idel : SigleManger_Mono<player_idel>
{
    public List<GameObject> head_aromr;

    public List<GameObject> body_aromr;

    public List<GameObject> trousers_aromr;

    public List<GameObject> food_aromr;

    public List<GameObject> Sword;

    public GameObject Bow;

    /// <summary>
    /// Maps each slot type to the objects currently enabled for it; a missing key means nothing is
    /// shown for that slot.
    /// </summary>
    public Dictionary<Equip_type, List<GameObject>> Cur_Aromr;

    public SkinnedMeshRenderer skin_render;
    public skin_type cur_skin;

    public override void Awake()
    {
        base.Awake();
        Cur_Aromr = new Dictionary<Equip_type, List<GameObject>>();
        SigleManger<EventManager>.instatnce.AddEvent<skin_type>("Show_Skin", Show_Skin);
    }

    private void Start()
    {
        Show_Skin(SigleManger_Mono<GameManager>.Instance.cur_Skin);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<skin_type>("Show_Skin", Show_Skin);

    }
    public void Show_Skin(skin_type skin)
    {
        // cur_skin starts at the enum's default value, so a first request for that value loads no
        // material and the renderer keeps the one already assigned.
        if(cur_skin== skin)
        {
            return;
        }
        cur_skin = skin;
        // The material path is Skin/ followed by the enum name, so each skin_type needs a matching
        // asset under Resources/Skin.
        skin_render.material = Resources.Load<Material>("Skin/"+ skin.ToString());
    }

    public void Show_Armor(Aromr_Data aromr)
    {
        if (aromr == null)
            return;

        // The Change trigger is set before the slot type is checked, so it fires for every
        // non-null armor, including types that reach the default case.
        GetComponent<Animator>().SetTrigger("Change");
        List<GameObject> tem_list = new List<GameObject>();

        switch (aromr.Equip_Point)
        {
            case Equip_type.Head:
                foreach (var item in head_aromr)
                {
                    // Matches by object name against the material enum's name; every match is
                    // collected, so several pieces may share one name.
                    if (item.name == aromr.material.ToString())
                    {
                        tem_list.Add(item);
                    }
                }
                break;
            case Equip_type.Body:
                foreach (var item in body_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        tem_list.Add(item);
                    }
                }
                break;
            case Equip_type.Leg:
                foreach (var item in trousers_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        tem_list.Add(item);
                    }
                }
                break;
            case Equip_type.Foot:
                foreach (var item in food_aromr)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        tem_list.Add(item);
                    }
                }
                break;
            case Equip_type.Sword:
                foreach (var item in Sword)
                {
                    if (item.name == aromr.material.ToString())
                    {
                        tem_list.Add(item);
                    }
                }
                break;
            case Equip_type.Bow:
                // The bow is a single object, used whatever the armor's material.
                tem_list.Add(Bow);
                break;
            default:
                // Unknown types return before anything is disabled or recorded.
                return;
        }

        // The old set is cleared before the new one is enabled, so objects the two share stay on.
        if (Cur_Aromr.ContainsKey(aromr.Equip_Point))
        {
            // UnEquip_Aromr removes the key, and the indexer assignment then adds it back with the
            // new list.
            UnEquip_Aromr(aromr.Equip_Point);
            Cur_Aromr[aromr.Equip_Point] = tem_list;
        }
        else
        {
            Cur_Aromr.Add(aromr.Equip_Point, tem_list);

        }

        foreach (var item in tem_list)
        {
            item.SetActive(true);
        }
    }

    public void Updata_Equip()
    {

    }

    public void UnEquip_Aromr(Equip_type equip)  
    {
        Debug.Log(equip.ToString());

        // Throws KeyNotFoundException if the type has no entry; Show_Armor checks ContainsKey
        // before calling this method.
        foreach (var item in Cur_Aromr[equip])
        {
            item.SetActive(false);
        }

        Cur_Aromr[equip].Clear();
        Cur_Aromr.Remove(equip);
    }
}
