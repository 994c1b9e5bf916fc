/*
 * Tracks the player's arrow supply and fires an arrow when the "Shoot_Arrow" event is raised. Each
 * shot needs a bow and at least one arrow. It plays the bow animation and sound, decrements the
 * count and broadcasts the new count. It then spawns a pooled arrow at the player's position plus
 * Shoot_Point, moving at the ground's current speed.
 */
using UnityEngine;

public class Arrow_manager : SigleManger_Mono<Arrow_manager>
{
    public Vector3 Shoot_Point;
    float Arrow_Speed;
    float max_speed;
    public Vector3 shoot_Direct;
    [HideInInspector]
    public int Arrow_Count;
    public bool Have_Bow;
    public override void Awake()
    {
        base.Awake();
    }
    void Start()
    {
        Arrow_Count = 0;
        SigleManger<EventManager>.instatnce.AddEvent("Shoot_Arrow",Shoot_Arrow);
        Update_Arrow_Count(Arrow_Count);
    }
    public void Add_Arrow_Count(int Count)
    {
        Arrow_Count += Count;
        // Every count change is broadcast through "Updata_Arrow_info" so listeners can refresh.
        Update_Arrow_Count(Arrow_Count);
    }
    public void Shoot_Arrow()
    {
        if(Have_Bow == false || Arrow_Count <= 0)
        {
            return;
        }
        
        SigleManger_Mono<Player_manager>.Instance.Bow_anim.SetTrigger("Shoot");
        SigleManger_Mono<Audio_Manager>.Instance.Player_Audio("Bow");
        Arrow_Count -= 1;
        Update_Arrow_Count(Arrow_Count);
        SigleManger<EventManager>.instatnce.InvokEvent("arrow_Count");
        GameObject arrow = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Weapon/Arrow");
        arrow.transform.position = SigleManger_Mono<Player_manager>.Instance.player.transform.position + Shoot_Point;
        Arrow_Speed = SigleManger_Mono<Ground_Manager>.Instance.Cur_Move_Speed;
        // Player arrows target obstacles (attack_player is false), show no red line and leave
        // tails.
        arrow.GetComponent<Arrow_logic>().Init_arrow(Arrow_Speed,shoot_Direct,false,false,true);
    }
    public void Update_Arrow_Count(int Count)
    {
        SigleManger<EventManager>.instatnce.InvokEvent<int>("Updata_Arrow_info",Count);
    }
}
