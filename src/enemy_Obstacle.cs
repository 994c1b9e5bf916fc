/*
 * Static blocker built on the enemy base. It hurts the player from a box once per Attack_CD and
 * grants an achievement if that happens in a new game. Armor, hurt, knockback, level and distance
 * recycling are all stubbed out.
 */
using UnityEngine;

public class enemy_Obstacle : obstacle_enemy
{
    public Vector3 box_size;
    public Vector3 center_point;
    private Quaternion zero;
    protected override void Update()
    {
        base.Update();
        attack();
    }


    protected override void attack()
    {
        base.attack();
        if (Time.time < last_attack_time + Attack_CD)
            return;
        if (Vector3.Distance(transform.position, SigleManger_Mono<Player_manager>.Instance.player.transform.position) > 5f) 
            return;
        // box_size is used as half extents, so the box is twice box_size across, as the gizmo
        // draws it.
        if(Physics.OverlapBox(transform.position + center_point, box_size, zero ,LayerMask.GetMask("Player")).Length != 0)
        {
            if (SigleManger_Mono<SaveManager>.Instance.game_data.Is_NewGame)
            {
                SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement("开小差是吧?");
            }
            // Always reports enemy_type.normali, not enemy_Type.
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_Type,enemy_type.normali);
            last_attack_time = Time.time;
        }
    }
    public override void Update_anim()
    {
        base.Update_anim();
    }


    protected override void Impact_back()
    {
    }

    public override void Equip_Aromr(int aromr_value)
    {
    }

    public override void OnHurt(int attack_lv)
    {
    }

    public override void Unequip_Aromr()
    {
    }

    public override void Updata_Lv()
    {
    }

    public override void Over_distance_Action()
    {
    }

    public override void OnDead()
    {
        // Only pools the object, so no score, kill count or death arc follows.
        Debug.Log("ddd");
        SigleManger<PoolManager>.instatnce.PushObj(gameObject.name,gameObject);
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawCube(transform.position + center_point, box_size * 2);
    }

}
