/*
 * Flying obstacle that moves along -z while the game runs and it is alive. It hurts the player
 * whenever the Player layer overlaps its attack box, at most once per Attack_CD.
 */
using UnityEngine;

public class enemy_Bird : obstacle_enemy
{
    //速度
    public float fly_speed;
    //伤害范围碰撞箱
    public Vector3 attack_size;
    //碰撞箱中心高度
    public float attack_center_height;
    private Quaternion zero;
    public Animator bird_an;
    public override void Updata_Lv()
    {
        // Birds always have armour level zero.
        Armor_Lv = 0;
    }

    protected override void Update()
    {
        base.Update();
        Fly_move ();
        attack();
    }
    //移动
    public void Fly_move ()
    {
        if (GameManager.Instance.game_stop)
        {
            return ;
        }
        if (isdead)
        {
            return;
        }
        // Speed scales with spwn_rate: fly_speed 5 and spwn_rate 0.3 give 5 + 0.3 × 5 × 2 = 8
        // units per second.
        transform.Translate(Vector3.back * (fly_speed + Ground_Manager.Instance.spwn_rate * fly_speed * 2) * Time.deltaTime);
    }

    protected override void attack()
    {
        base.attack();
        if (isdead || Impacing)
        {
            return;
        }
        if (Time.time < last_attack_time + Attack_CD)
        {
            return;
        }
        // OverlapBox takes half extents, so the box spans twice attack_size, as the gizmo draws
        // it.
        Collider[] cols = Physics.OverlapBox(transform.position + Vector3.up * attack_center_height, attack_size, zero ,LayerMask.GetMask("Player"));
        if (cols.Length != 0)
        {
            Player_manager.Instance.onHurt_player(Attack_Type, enemy_Type);
            last_attack_time = Time.time;
        }
    }

    public override void OnHurt(int attack_lv)
    {
        //受击翅膀动画
        bird_an.SetTrigger("onhurt");
        base.OnHurt(attack_lv);
    }

    public override void OnDead()
    {
        base.OnDead();
        Up_distance = 8f;
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position + Vector3.up * attack_center_height, attack_size * 2);
    }
}
