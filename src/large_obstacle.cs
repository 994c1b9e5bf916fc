/*
 * Base for fixed hazards: each frame outside attack_CD it tests a box at the parent's position
 * plus box_center and hurts the player with attack_point and type. box_size is half extents, so
 * the gizmo draws twice that. A parent transform is required.
 */
using UnityEngine;

public class large_obstacle : MonoBehaviour
{
    public Equip_type attack_point;
    public Vector3 box_center;
    public Vector3 box_size;
    public float attack_CD;
    protected float last_attack_time;
    protected Quaternion zero;
    public enemy_type type;
    public virtual void Awake()
    {
        
    }
    public virtual void Start()
    {
       
    }


    public virtual void Update()
    {
        Attack_desicion();
    }
    public virtual void Attack_desicion()
    {
        if (Time.time < last_attack_time + attack_CD)
            return;
        if (Physics.OverlapBox(transform.parent.position + box_center, box_size, zero, LayerMask.GetMask("Player")).Length != 0)
        {
            Debug.Log("attack_2");
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(attack_point,type);
            last_attack_time = Time.time;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.parent.position + box_center, box_size * 2);
    }
}
