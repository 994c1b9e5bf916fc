/*
 * Lays obstacle cells along one ground block, from its rear edge forward. Spwn_new_Obstacle reads
 * the block type and style from the parent Ground_Move and starts spawning. Each Update computes
 * the next cell position from the number of cells so far. While spawning is on, Add_Obstacle pulls
 * a pooled cell, lets the cell set itself up through Spwn_action, and hands the allowed lanes to
 * Item_Manager. Once the next position passes the front edge, spawning stops and Update switches
 * to Remove_Obstacle, which pools cells that have fallen behind Ground_Manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Obstacle_spwn : MonoBehaviour
{
    public List<Obstacle_cell_spwn> obstacle_list;
    private float Self_distance;
    public bool IsSpwning;
    private float Spwn_Gap_Distance;
    private Vector3 Start_Point;
    Vector3 Cur_Obstacle_point;
    public float distance;
    public string block_type;
    public Ground_type block_stile;

    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        obstacle_list = new List<Obstacle_cell_spwn>();
        Self_distance=SigleManger_Mono<Ground_Manager>.Instance.Block_Length;
        Spwn_Gap_Distance = SigleManger_Mono<Ground_Manager>.Instance.Obstacle_Gap_distance;
        Start_Point = transform.position + Vector3.back * (Self_distance / 2);
    }
    private void OnEnable()
    {
     
    }
    // Update is called once per frame
    void Update()
    {
        // Cells are spaced one gap apart, starting half a gap inside the rear edge. With block
        // length 60 and gap 20, cells sit at -20, 0 and +20 from the centre. The next point, +40,
        // is past the +30 edge, so spawning stops.
        Start_Point = transform.position + Vector3.back * (Self_distance / 2-Spwn_Gap_Distance/2);
        Cur_Obstacle_point = Start_Point + obstacle_list.Count * Vector3.forward * Spwn_Gap_Distance;
        distance = Vector3.Distance(Cur_Obstacle_point, Vector3.zero);
        if (IsSpwning)
        {
            Add_Obstacle();
        }
        else
        {
            Remove_Obstacle();
        }
    }
    public void Spwn_new_Obstacle()
    {
        Cur_Obstacle_point = transform.position + Vector3.back * (Self_distance / 2);
        block_type = transform.parent.GetComponent<Ground_Move>().Block_type;
        block_stile = transform.parent.GetComponent<Ground_Move>().cur_type;
        obstacle_list.Clear();
        IsSpwning = true;
    }
    public void Remove_Obstacle()
    {
        if (obstacle_list.Count < 1) return;
        foreach (var item in obstacle_list)
        {
            // A cell is pooled only if it is active, behind Ground_Manager in z, and more than a
            // fifth of a block length away from it.
            if (!item.gameObject.activeSelf) continue;
            if (item.transform.position.z >= SigleManger_Mono<Ground_Manager>.Instance.transform.position.z) continue;
            if (Vector3.Distance(item.transform.position, SigleManger_Mono<Ground_Manager>.Instance.transform.position) <= Self_distance * 0.2f) continue;
           
            item.Clear_obstacle_list();
            SigleManger<PoolManager>.instatnce.PushObj("Prefab/Obstacle/obstacle_Cell", item.gameObject);
        }
    }

    public void Set_Fisson_Point()
    {
        if (block_type != "Fission") return;
        // Fission blocks replace the computed point with a fixed offset of 42 back and a spacing
        // of 28.
        Cur_Obstacle_point = transform.position + Vector3.back * 42 + obstacle_list.Count * Vector3.forward * 28; 

    }
    public void Add_Obstacle()
    {
        
        // Spawning waits while the next point is over one block length ahead of Ground_Manager,
        // and it happens only within 1.5 block lengths of it.
        if (Cur_Obstacle_point.z - SigleManger_Mono<Ground_Manager>.Instance.transform.position.z > Self_distance) return;
        Set_Fisson_Point();
        
        if (Cur_Obstacle_point.z > transform.position.z+Self_distance/2)
        {
            IsSpwning = false;
            return;
        }
        if (Vector3.Distance(Cur_Obstacle_point, SigleManger_Mono<Ground_Manager>.Instance.transform.position) < Self_distance * 1.5f)
        {
            GameObject cell_obj = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Obstacle/obstacle_Cell");
            
          
            // This callback runs inside Spwn_action before the cell filters its lane points, so
            // block_type and position must be set here. Adding the cell moves next frame's point
            // forward one gap.
            cell_obj.GetComponent<Obstacle_cell_spwn>().Spwn_action(() => {
                var cell = cell_obj.GetComponent<Obstacle_cell_spwn>();
                cell.Spwn_Solo_Obstacle = block_type == "left_solo" || block_type == "right_solo";
                cell_obj.transform.parent = transform;
                cell_obj.transform.position = Cur_Obstacle_point;
                cell_obj.GetComponent<Obstacle_cell_spwn>().block_type = block_type;
                obstacle_list.Add(cell_obj.GetComponent<Obstacle_cell_spwn>());
                
            }) ;
            List<Vector3> pos_list=new List<Vector3>();
            // Solo blocks pass one Can_move_point and two-way blocks pass index 1 plus one side.
            // Other types pass the manager's list itself.
            switch (block_type)
            {
                case "left_solo":
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[0]);
                    break;
                case "right_solo":
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[2]);
                    break;
                case "left_Tow_way":
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[1]);
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[0]);
                    break;
                case "right_Tow_way":
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[1]);
                    pos_list.Add(SigleManger_Mono<Ground_Manager>.Instance.Can_move_point[2]);
                    break;
                default:
                    pos_list = SigleManger_Mono<Ground_Manager>.Instance.Can_move_point;
                    break;
            }

            
            SigleManger_Mono<Item_Manager>.Instance.Spwn_mutiple_item(Cur_Obstacle_point, cell_obj.transform, pos_list);
        }
    }


}
