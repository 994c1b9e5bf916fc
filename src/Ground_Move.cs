/*
 * Moves each ground block along -z at the manager's current speed and recycles it through the
 * manager once it is well behind. A block flagged by a biome transition watches for the player and
 * switches the sky and foot type when the player reaches it.
 */
using UnityEngine;
using UnityEngine.Events;
//底板类型
public class Block_type
{
    /// <summary>
    /// Values match prefab names and are appended to the biome folder path in Ground_Manager.
    /// </summary>
    public const string normal = "Normal";
    public const string fission = "Fission";
    public const string right_solo = "right_solo";
    public const string left_solo = "left_solo";
    public const string left_Tow_way ="left_Tow_way";
    public const string right_Tow_way = "right_Tow_way";
    public const string guide_block = "guide_block";
}
public class Ground_Move : MonoBehaviour
{
    public Ground_type cur_type;
    public UnityEvent init_Obstacle;
    //自身长度
    private float Self_distance;
    public bool IsCheck;
    private Quaternion zero;
    public string Block_type; 
    private void Start()
    {
        Self_distance = Ground_Manager.Instance.Block_Length;
    }

    private void Update()
    {
        Block_Move();
        Check_Player ();
    }

    //地板移动
    public void Block_Move ()
    {
        //控制重生
        if (transform.position.z < Ground_Manager.Instance.transform.position.z)
        {
            // Recycling needs the block to be behind the manager and more than 1.5 block lengths
            // away, for example beyond 75 units for length 50.
            if ( Vector3.Distance (transform.position , Ground_Manager.Instance.transform.position) > Self_distance * 1.5)
            {
                return_forward();
            }
        }
        transform.Translate(Vector3.back * Ground_Manager.Instance.Cur_Move_Speed * Time.deltaTime);
    }

    //重新出生
    public void return_forward ()
    {
        // The replacement is placed three block lengths ahead of this block, and this object is
        // passed in to be pooled.
        Ground_Manager.Instance.Spwn_New_Ground(transform.position + Vector3.forward * Self_distance * 3, this.gameObject);
    }

    public void Check_Player ()
    {
        if (!IsCheck)
        {
            return;
        }
        // The probe sits half a block length behind the block's position, uses half extents 5 by 5
        // by 1, and only sees the Player layer.
        Collider[] col = Physics.OverlapBox(transform.position + Vector3.back * Self_distance / 2, new Vector3(5,5,1), zero, LayerMask.GetMask("Player"));
        if (col.Length == 0 )
        {
            return;
        }
        Player_manager.Instance.player.Cur_Foot_Type = cur_type.ToString();
        if (cur_type == Ground_type.Endarea)
        {
            Camera_Manager.Instance.Sky_Change_to_end();
        }
        else
        {
            Camera_Manager.Instance.Sky_Change_to_norm();
        }
        // Cleared after the first hit, so the sky and foot type change once per flagged block.
        IsCheck = false;
        
    }
    //生成传送门
    public void Spwn_Gate ()
    {
        if (cur_type != Ground_type.Endarea)
        {
            return;
        }
        GameObject gate = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/end_gate", transform);
        // The gate goes 1.5 left, 3.4 up, and half a block length plus one unit behind the block's
        // position.
        gate.transform.position = transform.position + new Vector3(-1.5f, 3.4f, -Ground_Manager.Instance.Block_Length / 2 - 1);
    }
    //生成结束传送们
    public void Spwn_end_gate() 
    {
        GameObject gate = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/end_gate", transform);
        gate.transform.position = transform.position + new Vector3(-1.5f, 3.4f, -Ground_Manager.Instance.Block_Length / 2 - 1);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position +Vector3.back * 55,new Vector3(10,10,2));
    }
}
