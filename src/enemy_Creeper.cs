/*
 * Exploding enemy: once the player comes close it sets an armed flag that drives the "isBoom"
 * animator state, and animation events then call Boom_anim to blast the player and Boom_End to
 * return it to the pool. Knockback and death arcs end in a blast aimed at other enemies instead,
 * through Player_Boom(false). Each blast plays the same pooled effect and audio event.
 */
using UnityEngine;
[RequireComponent(typeof(Animator))]
//燃爆怪
public class enemy_Creeper : obstacle_enemy
{
    [Header("爆炸属性")]
    public float Boom_Range; //爆炸范围
    public bool Isboom; 
    public GameObject Modle;
    public override void OnEnable()
    {
        base.OnEnable();
      
    }

    //玩家会触发的行为
    public override void Spwn_action()
    {
        base.Spwn_action();
        // Clears the armed flag so a pooled creeper reappears unarmed.
        Isboom = false;
    }

    protected override void Update()
    {
        base.Update();
        attack();
    }

    protected override void attack()
    {
        base.attack();
        if (Impacing || isdead)
        {
            // Clearing here cancels the armed state while it is knocked back or dead.
            Isboom = false;
            return;
        }
        // Trigger distance grows with game speed: with Boom_Range 2 and Speed_rate 0.5 the
        // threshold is 3 + 1.5 = 4.5. Once set, the flag stays on until it is cleared above, by
        // Spwn_action or by Boom_End.
        if (Vector3.Distance(SigleManger_Mono<Player_manager>.Instance.player.transform.position, transform.position) < Boom_Range * 1.5f + Speed_rate * Boom_Range * 1.5f && !Isboom)
        {
            Isboom = true;
        }
    }
    //爆炸动画
    public override void Update_anim()
    {
        base.Update_anim();
        an.SetBool("isBoom", Isboom);
    }

    //爆炸动画的事件
    public void Boom_anim()
    {
        // The effect is parented to the parent of the first ground collider within Boom_Range, or
        // to the creeper's own parent when none is found.
        Collider[] colliders = Physics.OverlapSphere(transform.position, Boom_Range, LayerMask.GetMask("Ground"));
        if(colliders.Length != 0)
        {
            SigleManger_Mono<VXF_Manager>.Instance.Play_VFX("VXF/creeper_Boom", transform.position, colliders[0].transform.parent);
        }else SigleManger_Mono<VXF_Manager>.Instance.Play_VFX("VXF/creeper_Boom", transform.position, transform.parent);
        SigleManger<EventManager>.instatnce.InvokEvent<string> ("Player_Audio", Audio_Name + "_Boom");
        Attack_Desicion_player();
    }
    //以及爆炸判定 在服上爆炸的判定 按下直接爆炸的判定
    public void Player_Boom(bool isattack_player)
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, Boom_Range, LayerMask.GetMask("Ground"));
        if (colliders.Length != 0)
        {
            SigleManger_Mono<VXF_Manager>.Instance.Play_VFX("VXF/creeper_Boom", transform.position, colliders[0].transform.parent);
        }
        else SigleManger_Mono<VXF_Manager>.Instance.Play_VFX("VXF/creeper_Boom", transform.position, transform.parent);
        SigleManger<EventManager>.instatnce.InvokEvent<string> ("Player_Audio", Audio_Name + "_Boom");
        // Only one group is hit per call: the player within Boom_Range, or other enemies within
        // Boom_Range * 1.5, the radius the gizmo draws.
        if (isattack_player)
        {
            Attack_Desicion_player();
            return;
        }
        Attack_Desicion_Enemy();
    }
    //对其他敌人造成伤害
    public void Attack_Desicion_Enemy()
    {
        Collider[] collider = Physics.OverlapSphere(transform.position, Boom_Range * 1.5f, LayerMask.GetMask("Enemy"));
        if (collider.Length != 0)
        {
            foreach (var item in collider)
            {
                // Each enemy found goes straight to OnDead, bypassing OnHurt and its armor checks.
                if(item.TryGetComponent<obstacle_enemy>(out obstacle_enemy enemy)) enemy.OnDead();
            }
        }
        return;
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, Boom_Range * 1.5f);
    }
    //玩家伤害判定
    public void Attack_Desicion_player()
    {
        Collider[] collider = Physics.OverlapSphere(transform.position, Boom_Range, LayerMask.GetMask("Player"));
        if (collider.Length != 0)
        {
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_Type, enemy_Type);
            SigleManger<EventManager>.instatnce.InvokEvent < enemy_type > ("Hurt_Count",enemy_Type);
        }
    }
    //摧毁物体
    public void Boom_End()
    {
        // Marks it dead without going through OnDead, so no score, kill count or death audio is
        // raised for a creeper that blew up.
        isdead = true;
        Isboom = false;
        SigleManger<PoolManager>.instatnce.PushObj(name, this.gameObject);
    }
    //受伤判定
    public override void OnHurt(int attack_lv)
    {
        an.SetInteger("enemy_id", 2);
        base.OnHurt(attack_lv);
    }
    protected override void Impact_back()
    {
        if (!Impacing)
            return;
        // Detached from the ground while flying; the arc peaks 2.25 up at t = 0.5 (2*0.5*0.5*4.5)
        // and ends back at y = 0 after one second.
        transform.parent = null;
        Impact_Bazier += Time.deltaTime;
        Vector3 start_point = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 curve_1 = (1 - Impact_Bazier) * (1 - Impact_Bazier) * start_point;
        Vector3 curve_2 = Impact_Bazier * 2 * (1 - Impact_Bazier) * (start_point + Vector3.up * 4.5f);
        Vector3 curve_3 = Impact_Bazier * Impact_Bazier * start_point;
        transform.position = curve_1 + curve_2 + curve_3;
        if (Impact_Bazier <= 0.7f)
        {
            transform.Translate(Vector3.forward * SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * Time.deltaTime, Space.World);
        }
        if (Impact_Bazier >= 1f)
        {
            Impacing = false;
            Impact_Bazier = 0;
            Collider[] colliders = Physics.OverlapSphere(transform.position, 0.5f, LayerMask.GetMask("Ground"));
            if (colliders.Length != 0)
            {
                transform.parent = colliders[0].transform;
            }
            else
            {
                // With no ground to land on, it blasts nearby enemies and goes straight back to
                // the pool instead of through OnDead.
                Down_distance = -3f;
                Player_Boom(false);
                SigleManger<PoolManager>.instatnce.PushObj(name, this.gameObject);
            }
            
        }
    }
    //拍到就会爆炸的行为
    public override void Dead_anim()
    {
        if (!isdead)
            return;
        // Runs once isdead is set, e.g. by OnDead after a hit beats its armor.
        transform.parent = null;
        Besier_dead += Time.deltaTime;
        Vector3 start_point = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 curve_1 = (1 - Besier_dead) * (1 - Besier_dead) * start_point;
        Vector3 curve_2 = Besier_dead * 2 * (1 - Besier_dead) * (start_point + Vector3.up * 4.5f);
        Vector3 curve_3 = Besier_dead * Besier_dead * start_point;
        transform.position = curve_1 + curve_2 + curve_3;
        if (Impact_Bazier <= 0.7f)
        {
            transform.Translate(Vector3.forward * SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * Time.deltaTime, Space.World);
        }       
        // The arc is cut short at 0.6 s, about 2.16 units up (2*0.6*0.4*4.5). At that point it
        // blasts nearby enemies and is pooled.
        if (Besier_dead >= 0.6f)
        {
            Player_Boom(false);
            Besier_dead = 0f;
            SigleManger<PoolManager>.instatnce.PushObj(name, this.gameObject);
        }
    }
}
