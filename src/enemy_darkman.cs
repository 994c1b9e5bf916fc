/*
 * Teleporting enemy: every Dash_Time, while within 40 units of the player, it gathers candidate
 * spots from nearby obstacle cells. It marks a random spot with a pooled particle marker and jumps
 * there after 0.9 * Dash_Time if it is still within 10 units of it. Between dashes it hurts the
 * player from a box on its own cooldown. dash_point_list is filled and consumed within one
 * Dash_Skill call.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class enemy_darkman : obstacle_enemy
{
    [Header("闪现属性")]
    public float Dash_Time;
    private float Last_Dash_time;
    public List<Vector3> dash_point_list;

    [Header("攻击属性")]
    public float attack_center_height;
    public Vector3 attack_size;
    private Quaternion zero;

    private GameObject light_point;
    private void Awake()
    {
        // Created once here and cleared when disabled, so a pooled reuse starts with an empty
        // list.
        dash_point_list = new List<Vector3>();
    }
    private void OnDisable()
    {
        dash_point_list.Clear();
    }
    protected override void Update()
    {
        base.Update();
        Dash_Skill();
        attack();
    }

    //闪现技能
    //闪现CD
    //选择闪现点 激光指示
    //转移指示性光点位置
    //闪现成功
    public void Dash_Skill()
    {
        if (isdead || Impacing)
            return;
        if(Vector3.Distance(transform.position, SigleManger_Mono<Player_manager>.Instance.player.transform.position) > 40)
        {
            return;
        }    
        if(Time .time < Last_Dash_time + Dash_Time)
        {
            return;
        }   
        // Stamped before the candidate check, so a failed gather still waits a full Dash_Time.
        Last_Dash_time = Time.time;
        Get_Can_Dash_List();
        if(dash_point_list.Count <= 1)
        {
            return;
        }      
        // The coroutine picks its point before its first yield, which runs inside StartCoroutine,
        // so clearing the list right after is safe.
        StartCoroutine(confirm_Dash_point());
        SigleManger<EventManager>.instatnce.InvokEvent<string>("Player_Audio", Audio_Name + "_dash");
        dash_point_list.Clear();
    }
    public IEnumerator confirm_Dash_point()
    {
        Vector3 move_point = dash_point_list[Random.Range(0, dash_point_list.Count)];
        // Own position is among the candidates, so one re-pick is tried; the second pick may still
        // match.
        if (move_point == transform.position)
        {
            move_point = dash_point_list[Random.Range(0, dash_point_list.Count)];
        }
        light_point = SigleManger<PoolManager>.instatnce.spwnObj("VXF/end_point", transform.parent);
        light_point.GetComponent<ParticleSystem>().Stop();
        light_point.GetComponent<ParticleSystem>().Play();
        light_point.transform.position = move_point + Vector3.up * 0.2f;
        yield return new WaitForSeconds(Dash_Time * 0.9f);
        // Restamped after the wait, so dashes come about 1.9 * Dash_Time apart. With Dash_Time 2
        // the marker shows for 1.8 s and the next dash starts 2 s later.
        Last_Dash_time = Time.time;
        if(Vector3.Distance(transform.position, light_point.transform.position) < 10)
        {
            transform.position = light_point.transform.position - Vector3.up * 0.2f;
            light_point.GetComponent<ParticleSystem>().Stop();
            SigleManger<PoolManager>.instatnce.PushObj("VXF/end_point", light_point);
        }
        else
        {
            light_point.GetComponent<ParticleSystem>().Stop();
            SigleManger<PoolManager>.instatnce.PushObj("VXF/end_point", light_point);
        }    
        // Cleared so OnDead does not return the marker to the pool a second time.
        light_point = null;
    }
    //获得可闪现点
    public void Get_Can_Dash_List()
    {
        // Searches every layer within 0.35 * Obstacle_Gap_distance; with a gap of 10 that is a 3.5
        // radius, and the offsets below are 3 units.
        Collider[] obstacle_colliders = Physics.OverlapSphere(transform.position, SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * 0.35f);
        foreach(var item in obstacle_colliders) 
        {
            if (item.TryGetComponent<Obstacle_cell_spwn>(out Obstacle_cell_spwn spwn))
            {
                if(spwn.Non_obstacle_list.Count > 0)
                {
                    foreach(var list_item in spwn.Non_obstacle_list)
                    {
                        // Non_obstacle_list holds indices into obstacle_point_list, giving the
                        // free slots of the cell.
                        dash_point_list.Add(spwn.obstacle_point_list[list_item].position);
                    }
                    dash_point_list.Add(transform.position);
                    float dash_distance = SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * 0.3f;
                    foreach (var list_item in spwn.obstacle_point_list)
                    {
                        // Each offset point is added only when ground lies under it.
                        if(Physics.Linecast(list_item.position + Vector3.up * 0.5f + Vector3.forward * dash_distance, list_item.position + Vector3.down * 0.7f + Vector3.forward * dash_distance, LayerMask.GetMask("Ground")))
                        {
                            dash_point_list.Add(list_item.position + Vector3.forward * dash_distance);
                        }
                        if (Physics.Linecast(list_item.position + Vector3.up * 0.5f + Vector3.back * dash_distance, list_item.position + Vector3.down * 0.7f + Vector3.back * dash_distance, LayerMask.GetMask("Ground")))
                        {
                            dash_point_list.Add(list_item.position + Vector3.back * dash_distance);
                        }
                    }
                    continue;
                }
                // A cell with no free slot yields the current position plus one offset forward and
                // one back, with no ground test.
                dash_point_list.Add(transform.position);
                dash_point_list.Add(transform.position + Vector3.forward * (SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * 0.3f));
                dash_point_list.Add(transform.position + Vector3.back * (SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * 0.3f));
            }     
        }
    }


    public override void OnDead()
    {
        base.OnDead();
        if (light_point != null)
            SigleManger<PoolManager>.instatnce.PushObj(light_point.name, light_point);
    }

    //攻击行为
    protected override void attack()
    {
        if (isdead || Impacing)
            return;
        if (Time.time < last_attack_time + Attack_CD)
            return;
        base.attack();
        Attack_Desicion();
    }
    //攻击判定
    public void Attack_Desicion()
    {
        if(Physics.OverlapBox(transform.position + Vector3.up * attack_center_height, attack_size, zero ,LayerMask.GetMask("Player")).Length != 0)
        {
            // The cooldown starts only on a hit, so the box is tested every frame until one lands.
            last_attack_time = Time.time;
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_Type, enemy_Type);
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position + Vector3.up * attack_center_height, attack_size * 2);
    }
}
