/*
 * Archer enemy that fires a pooled arrow backward along -z every Attack_CD while within 30 units
 * of the player manager. It may also drop an arrow pickup through an animation event.
 */
using UnityEngine;

public class enemy_skeleton : obstacle_enemy
{
    [Header("攻击属性")]
    public Vector3 shoot_point;
    private float bullet_speed;
    [Header("环境变量")]
    public bool OnSnow;
    public float Arrow_Spwn_Rate;
    public override void OnEnable()
    {
        base.OnEnable();
        // Rolled on every enable, so a pooled skeleton follows the ground type current at spawn.
        OnSnow = (SigleManger_Mono<Ground_Manager>.Instance.Cur_Ground_typ == Ground_type.Icearea);
    }
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if(Vector3.Distance (transform.position, SigleManger_Mono<Player_manager >.Instance.transform.position) <30f)
        {
            attack();
        }
    }
    public override void Update_anim()
    {
        base.Update_anim();
    }

    protected override void attack()
    {
        base.attack();
        if (isdead || Impacing)
        {
            return;
        }
        if (last_attack_time + Attack_CD > Time.time)
        {
            return;
        }
        // The cooldown restarts on every shot, whether or not the arrow hits.
        last_attack_time = Time.time;
        GameObject arrow = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Weapon/Arrow");
        arrow.transform.position = transform.position + shoot_point;
        arrow.transform.localRotation = Quaternion.Euler(Vector3.up * 180);
        // Arrow speed tracks the ground speed at the moment of firing: 1.5 times Cur_Move_Speed.
        bullet_speed =  SigleManger_Mono<Ground_Manager>.Instance.Cur_Move_Speed * 1.5f;
        arrow.GetComponent<Arrow_logic>().Init_arrow(bullet_speed, Vector3.back, true, OnSnow,false);
    }

    public override void OnHurt(int attack_lv)
    {
        an.SetInteger("enemy_id", 1);
        base.OnHurt(attack_lv);
    }
    public override void OnDead()
    {
        base.OnDead();
    }
    //动画事件
    public void Spwn_Arrow()
    {
        // Random.Range with ints yields 0..99, so the chance compared with Arrow_Spwn_Rate runs
        // 0.00..0.99. A rate of 0.3 drops on 30 of 100 values, 0 never and 1 always.
        if(Random.Range(0,100) / 100f < Arrow_Spwn_Rate)
        {
            if (transform.parent != null)
            {
                GameObject obj = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Item/Arrow_Item");
                obj.transform.parent = transform.parent;
                obj.transform.position = transform.position;
            }
        }
    }
}
