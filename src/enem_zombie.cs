/*
 * Melee enemy that hurts the player once per Attack_CD while within 5 units of the player
 * manager's transform. The hit lands whenever the player is inside a sphere of attack_range
 * centred attack_center_height above it.
 */
using UnityEngine;

public class enem_zombie : obstacle_enemy
{
    [Header("攻击属性")]
    public float attack_range;
    public float attack_center_height;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if(Vector3.Distance (transform.position, SigleManger_Mono<Player_manager>.Instance.transform.position) < 5f)
        {
            attack();
        }
    }
    protected override void attack()
    {
        base.attack();
        if (isdead || Impacing)
        {
            return;
        }
        // The cooldown restarts only on a hit, so the sphere is tested every frame until one
        // lands.
        if (Time.time < last_attack_time + Attack_CD)
            return;
        if (Physics.OverlapSphere(transform.position + Vector3.up * attack_center_height, attack_range, LayerMask.GetMask("Player")).Length != 0)
        {
            Debug.Log("player");
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_Type,enemy_Type);
            last_attack_time = Time.time;
        }
    }

    private void OnDrawGizmosSelected()
    {
       
    }

}
