/*
 * Moves a pooled arrow along a fixed direction each frame and checks a sphere ahead of its tip for
 * hits. It returns itself to the "Prefab/Weapon/Arrow" pool on a hit, or once it is more than 20
 * units behind the player on z. Init_arrow must be called after spawning to set the speed,
 * direction, target side and tail option. While tails are enabled, the arrow spawns pooled tail
 * objects at a fixed interval.
 */
using UnityEngine;

public class Arrow_logic : MonoBehaviour
{
    
    public float Fly_speed;
    Vector3 direct;
    bool attack_player;
    public float arrow_Top_height;
    public float attack_range;
    public Equip_type Attack_type;

    public GameObject red_line;
    public float Tail_time;
    float last_Tail;
    public bool have_Tail;
    public enemy_type enemy_Type;
    private void OnEnable() {
        SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio","shoot");
        SigleManger_Mono<Audio_Manager>.Instance.Player_Audio("arrow");
    }
    void Start()
    {
        
    }
    public void Init_arrow(float speed,Vector3 _direct,bool _attack_player,bool isred,bool _havetail = false)
    {
        Fly_speed = speed;
        direct = _direct;
        attack_player = _attack_player;
        this.transform.forward = direct;
        red_line.SetActive(isred);
        have_Tail = _havetail;
    }
    void Update()
    {
        transform.Translate(direct * Fly_speed * Time.deltaTime,Space.World);
        // The hit test and distance check run after the move, so a hit is judged at the new
        // position each frame.
        attack_desicion();
       over_distance();
        Spwn_Tail();
    }
    public void attack_desicion()
    {
        // The sphere is centred arrow_Top_height units along direct from the pivot, which places
        // it at the tip.
        Collider[] attack_target = Physics.OverlapSphere(this.transform.position + direct * arrow_Top_height,attack_range);
        // Only the first overlapping collider is examined. Any overlap sends the arrow back to the
        // pool, even one that is neither the player nor an obstacle.
        if(attack_target.Length != 0)
        {
            if(attack_player)
            {
                if(attack_target[0].TryGetComponent(out Player player))
                {
                    SigleManger_Mono<Player_manager>.Instance.onHurt_player(Attack_type,enemy_Type);
                    SigleManger<EventManager>.instatnce.InvokEvent<enemy_type>("Hurt_Count",enemy_Type);
                }
            }
            else
            {
                if(attack_target[0].TryGetComponent(out obstacle_enemy obs))
                {
                    obs.OnHurt(4);
                }
            }
            destroy_self();
        }
    }
    public void over_distance()
    {
        if(Player_manager.Instance == null)
        {
            destroy_self();
            return;
        }
        // Example: with the player at z 50 and the arrow at z 29, the gap is 21 > 20, so the arrow
        // is pooled.
        if((Player_manager.Instance.player.transform.position.z - this.transform.position.z) > 20)
        {
            destroy_self();
        }
    }
    public void Spwn_Tail()
    {
        // With Tail_time 0.1, a tail is spawned at most once every 0.1 seconds of game time.
        if(have_Tail == false || Time.time < last_Tail+Tail_time)
        {
            return;
        }
        last_Tail = Time.time;
        GameObject tail = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Weapon/tail");
        tail.transform.position = this.transform.position;
    }
    public void destroy_self()
    {  
        SigleManger<PoolManager>.instatnce.PushObj("Prefab/Weapon/Arrow",this.gameObject);
    }
    private void OnDrawGizmosSelected() {
        Gizmos.DrawSphere(this.transform.position + Vector3.forward * arrow_Top_height,attack_range);
    }
}
