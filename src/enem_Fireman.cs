/*
 * Bobbing enemy that hops up and down on a repeating arc and hurts the player from a sphere when
 * near. It never wears armor, and a hit also triggers a second animator.
 */
using UnityEngine;

public class enem_Fireman : obstacle_enemy
{
    [Header("攻击属性")]
    public float attack_range;
    public float attack_center_height;

    [Header("移动属性")]
    public float beiser_move;
    public Vector3 foot_point;
    public float Up_move_distance;

    public Animator fire_an;
    public override void OnEnable()
    {
        base.OnEnable();
        // Starts each pooled reuse at the foot of the hop.
        beiser_move = 0f;
    }
    protected override void Start()
    {
        base.Start();
      
    }
    public override void Updata_Lv()
    {
        // Skips the base roll, so Equip_Aromr is never called and no armor piece is spawned.
        Armor_Lv = 0;
    }
    protected override void Update()
    {
        base.Update();
        if (Vector3.Distance(transform.position, SigleManger_Mono<Player_manager>.Instance.transform.position) < 8f)
        {
            attack();
        }
          vertical_Move();
    }

    protected override void attack()
    {
        base.attack();
        if (isdead || Impacing)
        {
            return;
        }
        if (Time.time < last_attack_time + Attack_CD)
            return;
        if (Physics.OverlapSphere(transform.position + Vector3.up * attack_center_height, attack_range, LayerMask.GetMask("Player")).Length != 0)
        {
            Debug.Log("player");
            SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_Type,enemy_Type);
            last_attack_time = Time.time;
        }
    }


    public override void OnHurt(int attack_lv)
    {
        base.OnHurt(attack_lv);
        fire_an.SetTrigger("onhurt");
    }



    public void vertical_Move()
    {
        if (isdead)
            return;
        // Advances 0.5 per second, so one hop lasts two seconds before wrapping to 0.
        beiser_move += (Time.deltaTime * 0.5f);
        if (beiser_move >= 1)
        {
            beiser_move = 0f;
        }
        foot_point = new Vector3(transform.position.x, 0, transform.position.z);
        // Quadratic Bezier with both ends on y = 0 and the control point Up_move_distance above; x
        // and z are kept, and the peak at t = 0.5 is half of Up_move_distance.
        Vector3 curve_1 = (1 - beiser_move) * (1 - beiser_move) * foot_point;
        Vector3 curve_2 = beiser_move * 2 * (1 - beiser_move) * (foot_point + Vector3.up * Up_move_distance);
        Vector3 curve_3 = beiser_move * beiser_move * foot_point;
        transform.position = curve_1 + curve_2 + curve_3;
    }

    private void OnDrawGizmosSelected()
    {

    }
}
