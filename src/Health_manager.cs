/*
 * Tracks the player's health and per-slot armor, and reacts to hits sent through EventManager.
 * Awake registers the handlers under string event names. Init_health, reached from Start or from
 * the event, fills health, creates Armor_Dict and has Arom_Manager equip armor. Each hit goes
 * through take_hurt, which spends armor before health and then calls Updata_State to sync the
 * public armor fields and announce emptied slots. Dying sets IsDead through the onDead listener,
 * and after that hits are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Health_manager : MonoBehaviour
{

    public UnityEvent onhurt;
    public UnityEvent onDead;
    public int maxhealth;
    public int Cur_health;
    public int Armor_Head;
    public int Armor_Body;
    public int Armor_Leg;
    public int Armor_Foot;
    /// <summary>
    /// Pieces keyed by the slot they protect. Set_Armor_Value replaces an existing entry, so each
    /// slot holds at most one piece. Created in Init_health, which take_hurt, Updata_State and
    /// Set_Armor_Value rely on.
    /// </summary>
    public Dictionary<Equip_type,Aromr_Data > Armor_Dict;

    private bool IsInit;
    private bool IsDead;
    void Awake()
    {
        SigleManger<EventManager>.instatnce.AddEvent<Equip_type,enemy_type>("take_hurt",take_hurt);
        SigleManger<EventManager>.instatnce.AddEvent<Aromr_Data>("Set_Armor_Value",Set_Armor_Value);
        SigleManger<EventManager>.instatnce.AddEvent("Init_health", Init_health);
    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<Equip_type,enemy_type>("take_hurt", take_hurt);
        SigleManger<EventManager>.instatnce.RemoveEvent<Aromr_Data>("Set_Armor_Value", Set_Armor_Value);
        SigleManger<EventManager>.instatnce.RemoveEvent("Init_health", Init_health);
    }
    void Start()
    {
        Init_health();
    }


    public void Init_health()
    {
        // Init_health can arrive from both Start and the "Init_health" event. The flag lets only
        // the first call act, so maxhealth gets its bonus point and onDead gets player_dead at
        // most once.
        if (IsInit) return;
        IsInit = true;
        if (SigleManger_Mono<SaveManager>.Instance.game_data.isClick) maxhealth += 1;
        Cur_health = maxhealth;
        Armor_Dict = new Dictionary<Equip_type, Aromr_Data>();
        if (SigleManger_Mono<Arom_Manager>.Instance.Cur_Aromr!=null&& SigleManger_Mono<Arom_Manager>.Instance.Cur_Aromr.Count>0)
        {
            SigleManger_Mono<Arom_Manager>.Instance.Cur_Aromr.Clear();
        }
        SigleManger_Mono<Arom_Manager>.Instance.Equip_Armor();
        onDead.AddListener(player_dead);
        Updata_State();

    }

    public void take_hurt(Equip_type Hurt_point,enemy_type type)
    {
        if (IsDead) return;
        SigleManger<EventManager>.instatnce.InvokEvent("Hurt_Count", type);
        // Armor on the hit slot absorbs the hit. A piece with Cur_Aromr_value 2 blocks two hits,
        // and it is removed when the value reaches exactly 0.
        if (Armor_Dict.TryGetValue(Hurt_point,out var armor))
        {
            armor.Cur_Aromr_value--;
            if (armor.Cur_Aromr_value == 0)
            {
                Armor_Dict.Remove(Hurt_point);
            }
            SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "aromr_Block");
            SigleManger<EventManager>.instatnce.InvokEvent("Update_Aromr_Info", Hurt_point);
        }
        else
        {
            // A body hit with no body armor falls through to leg armor. This branch calls
            // Updata_State itself because it returns early.
            if(Hurt_point==Equip_type.Body&&Armor_Dict.TryGetValue(Equip_type.Leg, out var leg_armor))
            {
                leg_armor.Cur_Aromr_value--;
                if (leg_armor.Cur_Aromr_value == 0)
                {
                    Armor_Dict.Remove(Equip_type.Leg);
                }
                Updata_State();
                SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "aromr_Block");
                SigleManger<EventManager>.instatnce.InvokEvent("Update_Aromr_Info", Equip_type.Leg);
                return;
            }
            else
            {
                Cur_health--;
                // Remaining health of 1 raises "one_Health". At 0 or below, Game_Over and onDead
                // run instead of onhurt.
                if (Cur_health == 1)
                {
                    SigleManger<EventManager>.instatnce.InvokEvent("one_Health");
                }
                SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "player_hurt");
                SigleManger<EventManager>.instatnce.InvokEvent("Update_Health_Bar");
                if (Cur_health <= 0)
                {
                    SigleManger<EventManager>.instatnce.InvokEvent("Game_Over",type);
                    onDead.Invoke();
                }
                else
                {
                    onhurt.Invoke();
                }
            }
        }
        Updata_State();
        
    }

    public void player_dead()
    {
        IsDead = true;
    }
    /// <summary>
    /// Copies each piece's Aromr_value, not its remaining Cur_Aromr_value, into the public fields.
    /// When a slot has emptied, its field drops to 0 and "UnEquip_Aromr" fires; the &gt;0 check
    /// makes this happen once per removal, not on every call.
    /// </summary>
    public void Updata_State()
    {
        if (Armor_Dict.ContainsKey(Equip_type.Head))
        {
            Armor_Head = Armor_Dict[Equip_type.Head].Aromr_value;
        }
        else if(Armor_Head>0)
        {
            Armor_Head = 0;
            SigleManger<EventManager>.instatnce.InvokEvent("UnEquip_Aromr", Equip_type.Head);
        }

        if (Armor_Dict.ContainsKey(Equip_type.Body))
        {
            Armor_Body = Armor_Dict[Equip_type.Body].Aromr_value;
        }
        else if(Armor_Body>0)
        {
            Armor_Body=0;
            SigleManger<EventManager>.instatnce.InvokEvent("UnEquip_Aromr", Equip_type.Body);
        }

        if (Armor_Dict.ContainsKey(Equip_type.Leg))
        {
            Armor_Leg = Armor_Dict[Equip_type.Leg].Aromr_value;
        }
        else if(Armor_Leg>0)
        {
            Armor_Leg= 0;
            SigleManger<EventManager>.instatnce.InvokEvent("UnEquip_Aromr", Equip_type.Leg);
        }

        if (Armor_Dict.ContainsKey(Equip_type.Foot))
        {
            Armor_Foot = Armor_Dict[Equip_type.Foot].Aromr_value;
        }
        else if(Armor_Foot>0)
        {
           Armor_Foot=0;
            SigleManger<EventManager>.instatnce.InvokEvent("UnEquip_Aromr", Equip_type.Foot);
        }

    }
    public void Set_Armor_Value(Aromr_Data armor_data)
    {
        // Recover_Value runs on the incoming data before it replaces or fills its slot.
        armor_data.Recover_Value();
        if (Armor_Dict.TryGetValue(armor_data.Equip_Point,out var armor))
        {
            Armor_Dict[armor_data.Equip_Point] = armor_data;
        }
        else
        {
            Armor_Dict.Add(armor_data.Equip_Point, armor_data);
        }
    }
}
