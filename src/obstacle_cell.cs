/*
 * Fills one cell with pooled obstacles and enemies on its lane points. Spwn_action sets up the
 * lists once, runs the caller's setup, narrows point_list to the lanes the block type allows, and
 * then places either one large obstacle or several small ones, immediately or after a delay.
 * Creat_new_obstacle parents each object to a lane point and records it so Clear_obstacle_list can
 * pool it when the cell is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class Obstacle_cell_spwn : MonoBehaviour
{
    public List<Transform> obstacle_point_list;
    /// <summary>
    /// Indices of lane points still free; emptied when a large obstacle fills the cell or the cell
    /// is cleared.
    /// </summary>
    public List<int> Non_obstacle_list;
    public List<GameObject> obstacle_list;
    public bool IsInit;
    public bool IsDelay;
    public small_obstacel_name small_name_list;
    public large_obstacle_name large_name_list;
    public bool Spwn_Solo_Obstacle;
    public bool Can_Spwn_larger;

    public string block_type;

    public List<Transform> point_list;
    void Awake()
    {
    
    }
    void Start()
    {
       
    }
 
    public void Init_list()
    {
        if (IsInit) return;
        obstacle_list = new List<GameObject>();
        obstacle_point_list = new List<Transform>();
        Non_obstacle_list = new List<int>();
        Can_Spwn_larger = true;
        small_name_list =new small_obstacel_name();
        large_name_list = new large_obstacle_name();
        IsInit = true;
    }
    public void Init_Poin_list()
    {
        if (obstacle_point_list.Count > 0) { obstacle_point_list.Clear(); }
        foreach (var item in point_list)
        {
            obstacle_point_list.Add(item);
        }
        // A reused cell may come from a block that dropped a lane.
        Can_Spwn_larger = true;

        // Solo blocks drop the points named "center" and the opposite side, which leaves one lane.
        // Two-way blocks drop only the opposite side. Each removal leaves its loop at once, since
        // a List cannot keep enumerating after Remove. Other block types keep every point and may
        // take a large obstacle.
        switch (block_type)
        {
            case "left_solo":
                Can_Spwn_larger = false;
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "center")
                    {
                        obstacle_point_list.Remove(point);
                        break;
                    }
                }
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "right")
                    {
                        obstacle_point_list.Remove(point);
                        return;
                    }
                }
                break;
            case "right_solo":
                Can_Spwn_larger = false;
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "center")
                    {
                        obstacle_point_list.Remove(point);
                        break;
                    }
                }
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "left")
                    {
                        obstacle_point_list.Remove(point);
                        return;
                    }
                }
                break;
            case "right_Tow_way":
                Can_Spwn_larger = false;
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "left")
                    {
                        obstacle_point_list.Remove(point);
                        return;
                    }
                }
                break;
            case "left_Tow_way":
                Can_Spwn_larger = false;
                foreach (var point in obstacle_point_list)
                {
                    if (point.gameObject.name == "right")
                    {
                        obstacle_point_list.Remove(point);
                        return;
                    }
                }
                break;
        }
    }
    public void Spwn_action(UnityAction action)
    {
        // The order matters. The caller's action sets block_type, which Init_Poin_list reads, and
        // the free indices are filled only after the point list is final; with three points they
        // are 0, 1, 2.
        if (!IsInit) Init_list();
        action.Invoke();
        Init_Poin_list();
        IsDelay=false;
        for (int i = 0; i < obstacle_point_list.Count; i++)
        {
            Non_obstacle_list.Add(i);
        }
        Random_Spwn_obstacle();
    }
    private void OnEnable()
    {
     
    }

    private void OnDisable()
    {
        Clear_obstacle_list();
    }
    public void Random_Spwn_obstacle()
    {
        UnityAction<bool> Spwn_obstacle_action;
        // When a large obstacle is allowed, it is chosen 51 times in 100. The integer
        // Random.Range(0,100) gives 0 once in 100, so placement is immediate without animation 99
        // times and delayed with animation otherwise.
        if (Can_Spwn_larger&& Random.Range(0, 100)<=50)
        {
            Spwn_obstacle_action = Spwn_Large_Obstacle;
        } 
        else
        {
            Spwn_obstacle_action = Spwn_Small_Obstacle;
        }
        if(Random.Range(0,100)>0)
        {
            Spwn_obstacle_action(false);
            return;
        }
        StartCoroutine(Delay_Spwn(Spwn_obstacle_action));
    }
    public void Spwn_Small_Solo_Obstacle(bool play_anim)
    {
        Non_obstacle_list.Clear();

        // Takes the first point that overlaps the Ground layer within 0.5 units; setting i to
        // Count ends the loop. If no point qualifies, nothing spawns.
        int index = -1;
        string path;
        for (int i = 0; i < obstacle_point_list.Count; i++)
        {
            if (Physics.OverlapSphere(obstacle_point_list[i].position, 0.5f, LayerMask.GetMask("Ground")).Length!=0)
            {
                index = i;
                i = obstacle_point_list.Count;
            }
        }
        if (index == -1) return;
        if (Random.Range(0, 10) > 6)
        {
            path = small_name_list.Enemy_arr[Random.Range(0, small_name_list.Enemy_arr.Length)];
            Creat_new_obstacle(path, obstacle_point_list[index], play_anim, true);
        }
        else
        {
            path = "Prefab/Obstacle/Small_Obj/";
            path += gameObject.transform.parent.GetComponent<Obstacle_spwn>().block_stile.ToString();
            path += small_name_list.obstacle_arr[Random.Range(0, small_name_list.obstacle_arr.Length-1)];
            Creat_new_obstacle(path, obstacle_point_list[index], play_anim, false);
        }
    }
    public void Spwn_Small_Obstacle(bool play_anim)
    {
        List<int> list = new List<int>();
        // The upper bound is exclusive, so three points give one or two obstacles.
        int num = Random.Range(1, obstacle_point_list.Count);
        for (int i = 0; i < num; i++)
        {
            int index = SigleManger<Random_unique>.instatnce.Get_random(obstacle_point_list.Count, list);
            Non_obstacle_list.Remove(index);
            string path;
            // Draws of 6 to 9 give an enemy. Otherwise the path is the Small_Obj folder plus the
            // parent's ground style name plus a suffix. Solo blocks use obstacle_arr_2, which has
            // no medium obstacle.
            if (Random.Range(0, 10) > 5)
            {
                path = small_name_list.Enemy_arr[Random.Range(0, small_name_list.Enemy_arr.Length)];
                Creat_new_obstacle(path, obstacle_point_list[index], play_anim, true);
            }
            else
            {
                path = "Prefab/Obstacle/Small_Obj/";
                path += gameObject.transform.parent.GetComponent<Obstacle_spwn>().block_stile.ToString();
                if (block_type == "right_solo" || block_type == "left_solo")
                {
                    path += small_name_list.obstacle_arr_2[Random.Range(0, small_name_list.obstacle_arr_2.Length)];
                }
                else
                {
                    path += small_name_list.obstacle_arr[Random.Range(0, small_name_list.obstacle_arr.Length)];
                }

                Creat_new_obstacle(path, obstacle_point_list[index], play_anim, false);
            }
        }
    }
    public void Spwn_Large_Obstacle(bool play_anim)
    {
        string Path = "Prefab/Obstacle/Large_Obj/";
        string type = large_name_list.All_obstacle[Random.Range(0, large_name_list.All_obstacle.Length)];
        // A Pigs_center draw is replaced by a draw from pig_arr. The result is placed on the
        // second lane point, and all free indices are cleared.
        if (type == "Pigs_center")
        {
            type= large_name_list.pig_arr[Random.Range(0, large_name_list.pig_arr.Length-1)];
        }
        Path += type;
        Creat_new_obstacle(Path, obstacle_point_list[1], play_anim, false);
        Non_obstacle_list.Clear();
    }

    public void Creat_new_obstacle(string path,Transform parent,bool play_anim,bool IsEnemy)
    {
        GameObject obstacle= SigleManger<PoolManager>.instatnce.spwnObj(path);
        // Every object is recorded for pooling later. Enemy paths never animate, and parenting
        // with zeroed local pose keeps the object riding the lane point.
        obstacle_list.Add(obstacle);
        foreach(var item in small_name_list.Enemy_arr)
        {
            if (item == path)
            {
                play_anim = false;
            }
        }

        if (play_anim&&obstacle.TryGetComponent<Animation>(out var anim))
        {
            anim.Play();
        }
        if(IsEnemy&&obstacle.TryGetComponent<obstacle_enemy>(out var enemy))
        {
            enemy.Spwn_action();
        }
        obstacle.transform.parent = parent;
        obstacle.transform.localPosition = Vector3.zero;
        obstacle.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    

    public IEnumerator Delay_Spwn(UnityAction<bool> action)
    {
            IsDelay = true;
        float speed = SigleManger_Mono<Ground_Manager>.Instance.Cur_Move_Speed;
        // Waits half the cell's travel time to the player at the current speed. A cell 40 units
        // ahead at speed 10 is 4 seconds away, so it waits 2 seconds.
        float count_speed = (transform.position.z-SigleManger_Mono<Player_manager>.Instance.player.transform.position.z) /speed;
        yield return new WaitForSeconds(count_speed*0.5f);
        if (action != null)
        {
            action.Invoke(true);
        }
        else
        {
            Debug.Log("acton=null");
        }
    }


    public void Clear_obstacle_list()
    {
      
        // Only active obstacles at z of -2 or less return to the pool, under their object name.
        // Both lists are emptied either way.
        foreach (var item in obstacle_list)
        {
            if (!item.activeSelf) continue;
            if (item.transform.position.z > -2) continue;
            SigleManger<PoolManager>.instatnce.PushObj(item.name, item);
        }
        Non_obstacle_list.Clear();
        obstacle_list.Clear();
    }
}
/// <summary>
/// Enemy entries are full prefab paths, while obstacle entries are suffixes placed after a ground
/// style name. All_obstacle lists the enemies followed by the suffixes.
/// </summary>
public class small_obstacel_name
{
    public const string zombie = "Prefab/Obstacle/enemy/Zombie";

    public const string skeleton = "Prefab/Obstacle/enemy/Skeleton";
    public const string darkman = "Prefab/Obstacle/enemy/DarkMan";
    public const string small_obstacle = "/Small_obstacle";
    public const string medium_obstacle = "/Medium_obstacle";
    public const string tall_obstacle = "/Tall_obstacle";

    public const string creeper = "Prefab/Obstacle/enemy/Creeper";
    public const string Bird = "Prefab/Obstacle/enemy/bird";
    public const string fireman = "Prefab/Obstacle/enemy/Fire_man";

    public string[] All_obstacle;
    public string[] Enemy_arr;
    public string[] obstacle_arr;
    public string[] obstacle_arr_2;

    public small_obstacel_name()
    {
        Enemy_arr = new string[]{skeleton,fireman, creeper, zombie, darkman };
        obstacle_arr = new string[] { small_obstacle, tall_obstacle, medium_obstacle };
        obstacle_arr_2 = new string[] { small_obstacle, tall_obstacle };
        All_obstacle = Enemy_arr.Concat(obstacle_arr).ToArray();
    }
}
public class large_obstacle_name
{
    public const string piston = "Piston";
    public const string dragon_fire = "dragon_fire";
    public const string Pigs_center = "Pigs_center";
    public const string Pigs_left = "Pigs_left";
    public const string Pigs_right = "Pigs_right";
    public const string Three_slim = "Three_slim";
    public const string Three_Weapon = "Three_Weapon";
    public const string top_wood = "top_wood";
    public string[] All_obstacle;
    public string[] pig_arr;
    public large_obstacle_name()
    {
        All_obstacle = new string[] { piston, dragon_fire, Pigs_center, Three_slim, Three_Weapon, top_wood };
        pig_arr = new string[] { Pigs_center, Pigs_left, Pigs_right };
    }
}
