/*
 * Shared enemy base: each pooled enable resets state and rolls an armor level from the current
 * ground type. A hit either wears the armor down and flings the enemy along a one-second arc, or
 * kills it. FixedUpdate drives both the knockback arc (Impact_back) and the death arc (Dead_anim),
 * and OnDead raises score, audio and kill events before the death arc pools the object. Update
 * copies the speed rate, scales the animator and recycles enemies left behind.
 */
using UnityEngine;
using UnityEngine.Events;
//敌人死亡=转移到相关模块判断击杀的敌人种类
//敌人死亡代码 = 给数据
public class obstacle_enemy : MonoBehaviour
{
    public UnityEvent Onhurt;
    public UnityEvent Ondead;
    [Header("铠甲状态")]
    public int Armor_Lv;
    public int Armor_Value;
    [HideInInspector]
    public float Speed_rate;
    [HideInInspector]
    public GameObject Cur_Aromr;

    [Header("攻击CD")]
    public float Attack_CD;
    protected float last_attack_time;
    public bool isdead;

    public bool Impacing;
    public float Impact_Bazier;
    public float Impact_speed;

    [Header("玩家伤害类型")]
    public Equip_type Attack_Type;

    [Header("铠甲状态")]
    public Transform Head_point;
    [HideInInspector]
    public Animator an;
    [HideInInspector]
    public Animation anim;
    public float Besier_dead;
    /// <summary>
    /// Start height and rise of the death arc; knockback sets Down_distance to -3 when no ground is
    /// found, and OnDead sets Up_distance to 5.
    /// </summary>
    protected float Down_distance;
    protected float Up_distance;
    [Header("积分")]
    public int Score;
    public string Audio_Name;
    public enemy_type enemy_Type;

    public virtual void OnEnable()
    {
        isdead = false;
        Updata_Lv();
        Besier_dead = 0;
        Impact_Bazier = 0;
        Impacing = false;      
    }
    public virtual void Spwn_action()
    {
        return;
    }
    private void OnDisable()
    {
    }
    protected virtual void Start()
    {
        if (TryGetComponent<Animator>(out Animator ani))
        {
            an = ani;
        }
        if(TryGetComponent<Animation>(out Animation animation))
        {
            anim = animation;
        }
    }
    private void FixedUpdate()
    {
        Impact_back();
        Dead_anim();
    }
    protected virtual void Update()
    {
        Speed_rate = SigleManger_Mono<Ground_Manager>.Instance.Speed_rate;
        Update_anim();
        Over_distance_Action();
    }
    //铠甲等级更新
    public virtual void Updata_Lv()
    {
        // The int upper bound is exclusive: ground type 0 rolls 0 or 1 (no armor or Wood). Each
        // step up adds the next tier, with Diamond first possible at ground type 3.
        switch (Random.Range(0, (int)(SigleManger_Mono<Ground_Manager>.Instance.Cur_Ground_typ) + 2))
        {
            case 0:
                Armor_Lv = 0;
                break;
            case 1:
                Armor_Lv = 2;
                break;
            case 2:
                Armor_Lv = 3;
                break;
            case 3:
                Armor_Lv = 4;
                break;
            case 4:
                Armor_Lv = 5;
                break;
        }
        // Armor durability starts equal to its level.
        Armor_Value = Armor_Lv;
        Equip_Aromr(Armor_Lv);
    }
    //装备盔甲
    public virtual void Equip_Aromr(int aromr_value)
    {
        if(Cur_Aromr != null)
        {
            Unequip_Aromr();
        }
        string Name_Value = "Prefab/Aromr/";
        switch (aromr_value)
        {
            case 0:
                // Level 0 leaves the enemy bare, with no piece spawned.
                return;
            case 2:
                Name_Value += "Wood";
                break;
            case 3:
                Name_Value += "Iron";
                break;
            case 4:
                Name_Value += "Gold";
                break;
            case 5:
                Name_Value += "Diamond";
                break;
        }
        Cur_Aromr = SigleManger<PoolManager>.instatnce.spwnObj(Name_Value);
        Cur_Aromr.transform.parent = Head_point;
        Cur_Aromr.transform.localPosition = Vector3.zero;
        Cur_Aromr.transform.localScale = Vector3.one * 27;
        Cur_Aromr.transform.localRotation = Quaternion.Euler(Vector3.zero); 
    }
    //卸载盔甲
    public virtual void Unequip_Aromr()
    {
        SigleManger<PoolManager>.instatnce.PushObj(Cur_Aromr.name, Cur_Aromr);
        Cur_Aromr = null;
    }
    public virtual void Update_anim()
    {
        if (an != null)
        {
            // E.g. Speed_rate 0.5 plays animations at double speed.
            an.speed = 1 + (SigleManger_Mono<Ground_Manager>.Instance.Speed_rate * 2);
        }
    }
    public virtual void OnHurt(int attack_lv)
    {
        if (isdead || Impacing)
            return;
        Onhurt.Invoke();
        an.SetTrigger("onhurt");
        // Armor absorbs hits no stronger than its level. With Armor_Lv 3 and Armor_Value 3, a
        // level-2 hit leaves 1 and flings the enemy, and a second level-2 hit breaks the armor.
        // The next hit then kills, while a level-4 hit kills at once.
        if (attack_lv <= Armor_Lv)
        {
            if(Armor_Value - attack_lv <= 0)
            {
                Armor_Lv = 0;
                Armor_Value = 0;
                Unequip_Aromr();
            }
            else
            {
                Armor_Value -= attack_lv;
            }         
            // Both the wearing and the breaking paths start the knockback arc, during which
            // further hits are ignored.
            Impacing = true;
            SigleManger<EventManager>.instatnce.InvokEvent<string>("Player_Audio", Audio_Name + "_hurt");
            return;
        }
        OnDead();
    }
    //回收距离
    public virtual void Over_distance_Action()
    {
        // Pooled once more than 10 units behind the player along z.
        if(transform.position.z - SigleManger_Mono<Player_manager>.Instance.player.transform.position.z < -10f)
        {
            SigleManger<PoolManager>.instatnce.PushObj(this.name, gameObject);
        }
    }
    //受击飞
    protected virtual void Impact_back()
    {
        if (!Impacing)
            return;
        transform.parent = null;
        Impact_Bazier += Time.deltaTime;
        // Quadratic Bezier from and back to y = 0 with the control point 4.5 up: the peak is 2.25
        // at t = 0.5, landing after one second of FixedUpdate steps.
        Vector3 start_point = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 curve_1 = (1 - Impact_Bazier) * (1 - Impact_Bazier) *  start_point;
        Vector3 curve_2 = Impact_Bazier * 2 * (1 - Impact_Bazier) * (start_point + Vector3.up * 4.5f);
        Vector3 curve_3 = Impact_Bazier * Impact_Bazier * start_point;
        transform.position = curve_1 + curve_2 + curve_3;
        if (Impact_Bazier <= 0.7f)
        {
            // Drifts forward at Obstacle_Gap_distance per second for the first 0.7 of the arc.
            transform.Translate(Vector3.forward * SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance * Time.deltaTime, Space.World);
        }
        if (Impact_Bazier >= 1f)
        {
            Impacing = false;
            Impact_Bazier = 0;
            // Lands by reattaching to the first ground collider within 0.5; with none, the enemy
            // dies and its death arc starts from y = -3.
            Collider[] colliders = Physics.OverlapSphere(transform.position, 0.5f, LayerMask.GetMask("Ground"));
            if (colliders.Length != 0)
            {
                transform.parent = colliders[0].transform;
            }
            else
            {
                Down_distance = -3f;
                OnDead();
            }
        }
    }
    public virtual void OnDead()
    {
        Ondead.Invoke();
        Get_Score();
        SigleManger<EventManager>.instatnce.InvokEvent<string>("Player_Audio", Audio_Name + "_dead");
        SigleManger<EventManager>.instatnce.InvokEvent<enemy_type>("Kill_Count", enemy_Type);
        // Setting isdead hands control to Dead_anim on the next FixedUpdate and makes OnHurt
        // ignore further hits.
        isdead = true;
        Up_distance = 5;
    }
    protected virtual void attack()
    {
    }
 
    public virtual void Dead_anim()
    {
        if (!isdead)
            return;
        Besier_dead += Time.deltaTime;
        // Arc from (x, Down_distance) via Up_distance above to 3 below the start. With 0 and 5,
        // the height is 1.75 at t = 0.5 and -3 at t = 1, where the object is pooled.
        Vector3 start_point = new Vector3(transform.position.x, Down_distance , transform.position.z);
        Vector3 curve_1 = (1 - Besier_dead) * (1 - Besier_dead) * start_point;
        Vector3 curve_2 = Besier_dead * 2 * (1 - Besier_dead) * (start_point + Vector3.up * Up_distance);
        Vector3 curve_3 = Besier_dead * Besier_dead * (start_point - Vector3.up * 3f);
        transform.position = curve_1 + curve_2 + curve_3;
        if (Besier_dead >= 1f)
        {
            SigleManger<PoolManager>.instatnce.PushObj(this.name, gameObject);
            // Reset so the next reuse dies from ground height.
            Down_distance = 0;
        }
    }
    //计分
    public void Get_Score()
    {
        SigleManger<EventManager>.instatnce.InvokEvent<int>("Add_Score", Score);
    }
}
