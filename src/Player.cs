/*
 * Drives the runner character. Each frame it eases toward the target lane point Cur_point, then
 * reads swipes, checks ground, and updates jump, slide, footsteps, animator flags and the attack
 * window, in that order. A jump follows a quadratic Bezier curve over the current ground point,
 * and a down swipe halves the capsule for a slide. Losing ground outside a jump ends the run. Each
 * move raises an attack whose damage window Attack_Desicion applies, and Player_manager sets
 * isdead and foot_point to start the death arc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public float Horizontal_speed;
    [HideInInspector] public Animator anim;
    [HideInInspector] public bool isjump;
    [HideInInspector] public bool isslide;
    [HideInInspector] public bool isright_attack;
    [HideInInspector] public bool isleft_attack;
    #region 横向移动
    [Header("横向移动")]
    public List<Transform> move_point_list;
    public Vector3 Cur_point;
    public bool isinput;
    #endregion

    #region 跳跃参数
    [Header("跳跃参数")]
    public Vector3 foot_point;
    public float Full_speed;
    public float Bezier_t;
    public bool IsJump;
    public bool IsFull;
    public bool Start_Check;
    public float Jump_Speed;
    private Quaternion zero;
    #endregion

    #region 滑行参数
    [Header("滑行参数")]
    public bool IsSlide;
    public bool IsGround;
    public float Slide_time;
    private float Last_Slide_Time;
    #endregion

    #region 攻击相关参数
    [Header("攻击参数")]
    private float Last_attack_time;
    public float Attack_duration;
    public int Attack_Lv;
    public bool Isattack;
    public float attack_range;
    public Vector3 attack_point;
    #endregion

    #region 死亡相关参数
    [Header("死亡参数")]
    public bool isdead;
    public bool attacking;
    public float bsier_dead;
    #endregion

    [Header("其他")]
    public string Cur_Foot_Type;

    private void Awake() {
        anim = GetComponent<Animator>();
    }

    private void Start() {
        Cur_Foot_Type = SigleManger_Mono<Ground_Manager>.Instance.Cur_Ground_typ.ToString();
        Bezier_t = 1;
        bsier_dead = 0;
        // Picks the middle lane. With n points the index is (n - n%2)/2 + n%2 - 1: n = 3 gives 1,
        // n = 5 gives 2, and n = 4 gives 1, the left of the two middle lanes.
        Cur_point = move_point_list[(move_point_list.Count - move_point_list.Count % 2) / 2 + move_point_list.Count % 2 - 1].position;
        // Check_IsGround does nothing until this coroutine sets Start_Check a second later. Until
        // then IsGround stays false, so neither jumps nor falls can start.
        StartCoroutine(Start_check_ground());
    }
    private void Update() {
        // Moves by the remaining gap times speed and frame time, so the approach slows near the
        // lane: speed 10 at 0.02 s per frame covers 20% of the gap.
        transform.Translate((Cur_point - transform.position) * Horizontal_speed * Time.deltaTime);
        Dead_anim();
        // While falling or dead, only the easing and the death arc run; input, ground checks and
        // attacks stop.
        if (IsFull || isdead) {
            return;
        }
        Listen_Swipe();
        Check_IsGround();
        foot_point = new Vector3(transform.position.x, 0, transform.position.z);
        Play_Foot_Audio();
        Up_move();
        Slide();
        Updata_anim();
		Attack_Desicion();
	}

    public void Updata_anim() {
        anim.SetBool("Isjump", IsJump);
        anim.SetBool("Isslide", IsSlide);
    }

    public void Listen_Swipe() {
        if (SigleManger_Mono<Inputsystem>.Instance.IsRightSwipe) {
            Horizontal_move(true);
        }
        if (SigleManger_Mono<Inputsystem>.Instance.IsLeftSwipe) {
            Horizontal_move(false);
        }
        // Jumping is allowed only on the ground and restarts the Bezier parameter at 0. Every
        // input also raises an attack in its direction.
        if (SigleManger_Mono<Inputsystem>.Instance.IsUpSwipe && IsGround) {
            Bezier_t = 0;
            IsJump = true;			
			Attack(attack_type.up);
		}
        if (SigleManger_Mono<Inputsystem>.Instance.IsDownSwipe) {
            Down_move();			
			Attack(attack_type.down);
		}
		if (SigleManger_Mono<Inputsystem>.Instance.IsShoot) {
			Use_Arrow();
		}
	}

    public void Listen_Input() {
        if (Input.GetKeyDown(KeyCode.D)) {
            Horizontal_move(true);
        }
        if (Input.GetKeyDown(KeyCode.A)) {
            Horizontal_move(false);
        }
        if (Input.GetKeyDown(KeyCode.Space)&& IsGround) {
            Bezier_t = 0;
            IsJump = true;			
			Attack(attack_type.up);
		}
        if (Input.GetKeyDown(KeyCode.S)) {
            Down_move();			
			Attack(attack_type.down);
		}
		if (Input.GetKeyUp(KeyCode.R)) {
			Use_Arrow();
		}
	}

    public void Horizontal_move(bool move_Right) {
        if (move_Right) {
            for (int i = 0; i < move_point_list.Count; i++) {
                // A lane change needs Cur_point to equal a listed point with a neighbour in that
                // direction. On the edge lane nothing happens and no attack is raised.
                if (Cur_point == move_point_list[i].position && i < move_point_list.Count - 1) {
                    Cur_point = move_point_list[i + 1].position;
					Attack(attack_type.right);
					return;
                }
            }
        } else {
            for (int i = 0; i < move_point_list.Count; i++) {
                if (Cur_point == move_point_list[i].position && i > 0) {
                    Cur_point = move_point_list[i - 1].position;
					Attack(attack_type.left);
					return;
                }
            }
        }
    }

    public void Up_move() {
        if (!IsJump) {
            return;
        }
        if (Bezier_t < 0.5) {
            Bezier_t += Time.deltaTime* Jump_Speed;
        } else {
            Bezier_t += Time.deltaTime * Full_speed;
        }
        // Quadratic Bezier with both ends at foot_point and the control 4.5 up. Since foot_point
        // has y 0, the height is 9·t·(1−t), peaking at 2.25 when t = 0.5. foot_point is refreshed
        // from x and z each frame, so lane changes carry on during the jump.
        Vector3 M = (1 - Bezier_t) * (1 - Bezier_t) * foot_point;
        Vector3 M1 = Bezier_t * 2 * (1 - Bezier_t) * (foot_point + (Vector3.up * 4.5f));
        Vector3 M2 = Bezier_t * Bezier_t * foot_point;
        transform.position = M + M1 + M2;
        // Landing needs t ≥ 0.9 and ground contact. t is then parked at 1, so Check_IsGround
        // treats a later loss of ground as a fall.
        if (Bezier_t >= 0.9f && IsGround) {
            IsJump = false;
			Full_speed = 1.5f;
            Bezier_t = 1;
        }
    }

    public void Down_move() {
        // This guard keeps the capsule halved only once per slide, because Slide doubles it back
        // exactly once.
        if (IsSlide) {
            return;
        }
        if (!IsGround) {
            Full_speed = 3;
            if (Bezier_t < 0.5f) {
                // Mirrors a rising t onto the falling half at the same height and raises the fall
                // speed to 3: t = 0.2 becomes 0.8, and both give 9·0.2·0.8 = 1.44.
                Bezier_t = 0.5f + (0.5f - Bezier_t);
            }
        }
        GetComponent<CapsuleCollider>().height /= 2;
        GetComponent<CapsuleCollider>().center = Vector3.up * 0.5f;
        IsSlide = true;
        Last_Slide_Time = Time.time;
    }

    public void Slide() {
        if (IsSlide && IsGround) {
            // The slide ends only on the ground, either after Slide_time seconds or as soon as a
            // jump begins, restoring height and center.
            if (Time.time > Last_Slide_Time + Slide_time||IsJump) {
                IsSlide = false;
                GetComponent<CapsuleCollider>().height *= 2;
                GetComponent<CapsuleCollider>().center = Vector3.up * 1;
            }
        }
    }

    public void Check_IsGround() {
        if (!Start_Check) {
            return;
        }
        IsGround = Physics.OverlapSphere(transform.position, 0.5f, LayerMask.GetMask("Ground")).Length != 0;
        if (!IsGround) {
            // No ground with t at 1 means the player is not mid-jump. IsFull stops input, the
            // target drops 5 units so the easing pulls the body down, and the game-over and death
            // handlers run.
            if (Bezier_t >= 1 && Physics.OverlapSphere(transform.position, 0.5f, LayerMask.GetMask("Ground")).Length < 1) {
                IsFull = true;
                Cur_point += Vector3.down * 5;
				SigleManger<EventManager>.instatnce.InvokEvent("Game_Over",enemy_type.Full);
                GetComponent<Health_manager>().onDead.Invoke();
            }
        }
    }


    private void OnDrawGizmosSelected() {
        Gizmos.DrawLine(transform.position + Vector3.up * 0.3f, transform.position + Vector3.down * 0.5f);
    }

    public void Play_Foot_Audio() {
        if (!IsGround) {
            return;
        }
        // Fires on every 20th frame while grounded, so the step rate follows the frame rate. The
        // clip name is "foot_" plus the ground type read in Start.
        if (Time.frameCount % 20 == 0) {
            SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "foot_" + Cur_Foot_Type);
        }
    }


    public IEnumerator Start_check_ground() {
        yield return new WaitForSeconds(1);
        Start_Check = true;
    }

    public void Return_Ground() {
        Cur_point = move_point_list[0].position;
        IsFull = false;
    }

    public void Attack(attack_type attack_type) {
        string Attack_type;
        Vector3 pos = transform.position+Vector3.up;
        switch (attack_type) {
            case attack_type.up:
                Attack_type = attack_VXF.Up_attack;
                break;
            case attack_type.right:
                Attack_type = attack_VXF.Right_attack;
                anim.SetTrigger("right_attack");                
                break;
            case attack_type.left:
                Attack_type = attack_VXF.Left_attack;
                anim.SetTrigger("left_attack");
                break;
            case attack_type.down:
                Attack_type = attack_VXF.Down_attack;				               
                break;
            default:
                Attack_type = "";
                break;
        }
        // Each attack also stamps Last_attack_time, which opens the window Attack_Desicion uses.
        // The default case sends an empty effect name.
        SigleManger<EventManager>.instatnce.InvokEvent("playe_VXF", Attack_type, pos);
        SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "attack");
        Last_attack_time = Time.time;
    }

    public void Attack_Desicion() {
        
        // Within Attack_duration after the last attack, each obstacle_enemy in the sphere at
        // attack_point gets OnHurt with Attack_Lv on every frame it stays inside.
        if (Time.time > Last_attack_time + Attack_duration) {
            Isattack = false;
            return;
        }
        Isattack = true;
        Collider[] colliders = Physics.OverlapSphere(transform.position+attack_point, attack_range, LayerMask.GetMask("Enemy"));
        if (colliders.Length < 1) {
            return;
        }
        foreach (var collider in colliders) {
            if (collider.TryGetComponent<obstacle_enemy>(out var mon)) {
                mon.OnHurt(Attack_Lv);
            }
        }
    }
	public void Use_Arrow() {
		SigleManger<EventManager>.instatnce.InvokEvent("Shoot_Arrow");
	}

    public void Dead_anim() {
        if (!isdead) {
            return;
        }
        if(bsier_dead > 1) {
            return;
        }
        // Past 0.9 the target is set 3 below, so the easing keeps pulling down after the arc stops
        // at t > 1.
        if (bsier_dead > 0.9) {
            Cur_point = transform.position + Vector3.down * 3;
        }
        bsier_dead += Time.deltaTime;
        // Arc from foot_point over a control point 8 above to 3 below it. At t = 0.5 the height is
        // 4 − 0.75 = 3.25 above foot_point.
        Vector3 M = (1 - bsier_dead) * (1 - bsier_dead) * foot_point;
        Vector3 M1 = bsier_dead * 2 * (1 - bsier_dead) * (foot_point + (Vector3.up * 8));
        Vector3 M2 = bsier_dead * bsier_dead * (foot_point + Vector3.down*3);
        transform.position = M + M1 + M2;
    }

}

/// <summary>
/// Effect names sent with the "playe_VXF" event, one per attack direction.
/// </summary>
public class attack_VXF {
    public const string Up_attack = "Up_attack_fxv";
    public const string Down_attack = "Down_attack_fxv";
    public const string Right_attack = "right_attack_fxv";
    public const string Left_attack = "left_attack_fxv";
}
