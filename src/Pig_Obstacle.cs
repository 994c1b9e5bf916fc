/*
 * Hazard that hurts the player through two equal boxes at box_center and box_center_2 around the
 * object's own position, not the single parent-relative box of large_obstacle. Both boxes share
 * one cooldown, so touching both still costs one hit per attack_CD.
 */
using UnityEngine;

public class Pig_Obstacle : large_obstacle
{
    public bool IsCenter;
    public Vector3 box_center_2;
    public override void Start()
    {
        
    }
    public override void Update()
    {
        Attack_desicion();
    }
    public override void Attack_desicion()
    {
        if (Time.time < last_attack_time + attack_CD)
            return;
        // Half of box_size is passed as half extents, so each box is box_size across, matching the
        // gizmo.
        Collider[] player_2 = Physics.OverlapBox(transform.position + box_center_2, box_size / 2 ,zero, LayerMask.GetMask("Player"));
        Collider[] player_1 = Physics.OverlapBox(transform.position + box_center, box_size / 2, zero,  LayerMask.GetMask("Player"));
        if (player_2.Length != 0 || player_1.Length != 0)
        {
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(attack_point,type);
            last_attack_time = Time.time;
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position + box_center_2, box_size);
        Gizmos.DrawWireCube(transform.position + box_center, box_size);
    }
}
