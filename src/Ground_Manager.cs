/*
 * Drives the endless ground. Each frame it advances the biome timer and, unless the game is
 * stopped, ramps the speed and tries to spawn birds; other scripts read Cur_Move_Speed and
 * Speed_rate from the shared Instance to move. Biomes cycle Foreset, Icearea, Desert and Endarea
 * on random intervals. Ground blocks call Spwn_New_Ground when they fall behind: the old block
 * goes back to the pool and a new one comes from the pool for the current biome. Entering or
 * leaving Endarea forces a plain gated block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
//底板类型
public enum Ground_type
{
    Foreset,
    Icearea,
    Desert,
    Endarea,
}

public class Ground_Manager : SigleManger_Mono<Ground_Manager>
{
    //板块移动参数
    [Header("板块移动参数")]
    //当时移动速度
    public float Cur_Move_Speed;
    //初始移速
    public float Start_Move_Speed;
    //最大移速
    public float Max_Move_Speed;
    //加速需要花费时间
    public float Max_Speed_need_Time;
    /// <summary>
    /// Speed gained per second while accelerating, set in Start; for Start 10, Max 30 and 20
    /// seconds it is (30 - 10) / 20 = 1.
    /// </summary>
    private float Up_Speed_Value;
    //加速冷却时间
    public float Up_Speed_CD;
    /// <summary>
    /// Time.time of the last Is_Up_Speed toggle, compared against Up_Speed_CD.
    /// </summary>
    private float Last_Up_Speed;
    //是否开启加速
    public bool Is_Up_Speed;
    //速度系数
    public float Speed_rate;
    //板块切换参数
    [Header("板块切换参数")]
    //当前板块类型
    public Ground_type Cur_Ground_typ;
    //最大地块切换时间
    public float Max_Swicth_Block_Time;
    //最小地块切换时间
    public float Min_Swicth_Block_Time;
    //当前地块切换时间
    private float Cur_Swicth_Block_Time;
    //代表是下一个块是不是新块在生成门谁下一个生成门
    public bool Is_New_Type_Block;
    //板块长度
    public float Block_Length;
    //障碍物距离
    public float Obstacle_Gap_distance;
    /// <summary>
    /// Bird spawn lanes: x is used directly, and z is added to the manager's z plus one block
    /// length.
    /// </summary>
    public List <Vector3 > Can_move_point;
    //上一个地板
    public Ground_type last_ground_tpye;
    //飞行物生成参数
    [Header("飞行物生成参数")]
    //生成率
    public float spwn_rate;
    //最长时间
    public float max_spwn_bird_time;
    //最短时间
    public float min_spwn_bird_time;
    //上一次生成时间
    private float last_bird_time;
    //生成冷却时间
    public float bird_time;
    
    private void Start()
    {
        // The start layout depends on Is_NewGame, so SaveManager must have loaded or created
        // game_data before this Start runs.
        Spwn_Init_block();

        Speed_rate = 0;
        //初始地板时间
        Cur_Swicth_Block_Time = Random.Range(Min_Swicth_Block_Time, Max_Swicth_Block_Time);
        //初始加速的值
        Up_Speed_Value = (Max_Move_Speed - Start_Move_Speed) / Max_Speed_need_Time;
    }

    public void Spwn_Init_block ()
    {
        if (SigleManger_Mono<SaveManager>.Instance.game_data.Is_NewGame)
        {
            GameObject Init_block = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Ground_block/guide_block");
            Init_block.transform.parent = transform;
            Init_block.transform.position = Vector3.down + Vector3.forward * 49;
            for (int i = 0; i < 3; i++)
            {
                // New game: the guide block sits 49 units ahead, so with Block_Length 50 the three
                // follow-on blocks land at z = 99, 149 and 199, one unit down.
                Spwn_New_Ground(Vector3.down + i *Vector3.forward * Block_Length + Vector3.forward * (49 + Block_Length), null);
            }
            // On a new game the first bird waits ten seconds longer than on a returning save.
            bird_time = max_spwn_bird_time + 10f;
        }
        else
        {
            GameObject Init_block = SigleManger<PoolManager>.instatnce.spwnObj("Prefab/Ground_block/Init_block");
            Init_block.transform.parent = transform;
            Init_block.transform.position = Vector3.down ;
            for (int i = 0; i < 3; i++)
            {
                // Returning save: the initial block is at the origin and the three random blocks
                // sit one, two and three block lengths ahead.
                Spwn_New_Ground(Vector3.down + i *Vector3.forward * Block_Length + Vector3.forward * Block_Length , null);
            }
            bird_time = max_spwn_bird_time;
        }
    }

    private void OnEnable()
    {
        //玩家重生速度
        Cur_Move_Speed = Start_Move_Speed;
        //重生地图
        Cur_Ground_typ = Ground_type.Foreset;
    }

    //速度控制
    public void Up_Speed_Control () 
    {
        // Called every frame, so Is_Up_Speed flips once per Up_Speed_CD. With a 5-second cooldown
        // the speed ramps for 5 seconds, holds for 5, and so on.
        if ( Time.time < Last_Up_Speed +Up_Speed_CD )
        {
            return;
        }
        Last_Up_Speed = Time.time ;
        Is_Up_Speed = !Is_Up_Speed ;
    }

    public void Up_Speed ()
    {
        if ( !Is_Up_Speed)
        {
            return;
        }
        // The clamp also lifts a speed of zero, left by a stop, straight back to Start_Move_Speed
        // on the first accelerating frame.
        Cur_Move_Speed = Mathf.Clamp(Cur_Move_Speed + Up_Speed_Value * Time.deltaTime, Start_Move_Speed, Max_Move_Speed);

    }

    //底板切换
    public void Swicth_Block ()
    {
        // Runs even while the game is stopped, because Update calls it before the stop check, so
        // the biome timer keeps counting during a stop.
        Cur_Swicth_Block_Time -= Time.deltaTime;
        if (Cur_Swicth_Block_Time > 0)
        {
            return;
        }
        // The previous biome is kept so Spwn_New_Ground can tell entering Endarea from leaving it.
        last_ground_tpye = Cur_Ground_typ;
        Cur_Swicth_Block_Time = Random.Range(Min_Swicth_Block_Time,Max_Swicth_Block_Time);
        // Fixed cycle: Foreset to Icearea to Desert to Endarea and back to Foreset.
        switch (Cur_Ground_typ)
        {
            case Ground_type.Foreset:
                Cur_Ground_typ = Ground_type.Icearea;
                break;
            case Ground_type.Icearea:
                Cur_Ground_typ = Ground_type.Desert;
                break;
            case Ground_type.Desert:
                Cur_Ground_typ = Ground_type.Endarea;
                break;
            case Ground_type.Endarea:
                Cur_Ground_typ = Ground_type.Foreset;
                break;
        }
        //检查是否是新块
        if (last_ground_tpye == Ground_type.Desert && Cur_Ground_typ == Ground_type.Endarea)
        {
            // Only the transitions into and out of Endarea mark the next spawned block; any other
            // switch clears the flag, and Spwn_New_Ground clears it after use.
            Is_New_Type_Block = true;
        }
        else if (last_ground_tpye == Ground_type.Endarea && Cur_Ground_typ == Ground_type.Foreset)
        {
            Is_New_Type_Block = true;
        }
        else
        {
            Is_New_Type_Block = false;
        }
    }

    public void Update()
    {
        Swicth_Block ();
        if (!SigleManger_Mono<GameManager>.Instance.game_stop)
        {
            Up_Speed_Control ();
            Up_Speed ();
            Spwn_Fly_Bird();
        }
        else
        {
            Cur_Move_Speed = 0;
        }
        // Normalised speed: 0 at Start_Move_Speed and 1 at Max_Move_Speed. A stopped game gives a
        // negative value; Start 10, Max 30 and speed 0 give (0 - 10) / 20 = -0.5.
        Speed_rate = (Cur_Move_Speed - Start_Move_Speed) / (Max_Move_Speed - Start_Move_Speed);
    }

    public void Spwn_New_Ground (Vector3 point,GameObject Push_block,string block_name = null )
    {
        // The block being replaced goes back to the pool under its own object name before the new
        // one is taken.
        if (Push_block != null )
        {
            SigleManger<PoolManager>.instatnce.PushObj(Push_block.name, Push_block);
        }
        // The biome picks the Resources folder, and the block name is appended to it to form the
        // prefab path.
        string type = "";
        switch (Cur_Ground_typ)
        {
            case Ground_type.Foreset:
                type = "Prefab/Ground_block/Foreset/";
                break;
            case Ground_type.Icearea:
                type = "Prefab/Ground_block/Icearea/";
                break;
            case Ground_type.Desert:
                type = "Prefab/Ground_block/Desert/";
                break;
            case Ground_type.Endarea:
                type = "Prefab/Ground_block/Endarea/";
                break;
        }

        //如果不指定生成随机方块
        if (block_name == null )
        {
            string block = random_Block_type();
            // A biome transition overrides the random shape with a Normal block, which then
            // receives the gates.
            if (Is_New_Type_Block)
            {
                block = Block_type.normal;
            }
            GameObject ground = SigleManger<PoolManager>.instatnce.spwnObj(type + block,transform);
            ground.GetComponent<Ground_Move>().Block_type = block;
            ground.GetComponent<Ground_Move>().cur_type = Cur_Ground_typ;
            // Spwn_Gate only acts on Endarea blocks, and Spwn_end_gate adds the gate when leaving
            // Endarea; entering Endarea also fires Check_player_OnBlock. IsCheck makes this one
            // block report the new biome when the player reaches it.
            if (Is_New_Type_Block)
            {
                ground.GetComponent<Ground_Move>().Spwn_Gate ();
                if ( last_ground_tpye == Ground_type.Endarea)
                {
                    ground.GetComponent<Ground_Move>().Spwn_end_gate();
                }
                if (Cur_Ground_typ == Ground_type.Endarea)
                {
                    SigleManger< EventManager >.instatnce.InvokEvent("Check_player_OnBlock");
                }
                ground.GetComponent<Ground_Move>().IsCheck = true;
                Is_New_Type_Block = false;
            }
            ground.transform.parent = transform;
            ground.transform.position = point;
            // Obstacles are set up only after the block is positioned, through the UnityEvent on
            // Ground_Move.
            ground.GetComponent<Ground_Move>().init_Obstacle.Invoke();
        }
        //如果指定生成方块重生（本地生成），生成方块的type在不同地板无区别
        else
        {
            // Named blocks are instantiated fresh from Resources rather than pooled. They are
            // always marked Normal and skip the biome and gate handling.
            GameObject ground = Instantiate (Resources.Load<GameObject> (type + block_name), this.transform);
            ground.GetComponent<Ground_Move>().Block_type = "Normal";
            ground.transform.position = point;
            ground.GetComponent<Ground_Move>().init_Obstacle.Invoke();
        }
        
    }
    //生成随机地板类型
    public string random_Block_type ()
    {
        // Integer Random.Range excludes 7, giving 0 to 6: five shapes get one chance in seven
        // each, and Normal takes the remaining two values, 5 and 6.
        switch (Random.Range(0, 7))
        {
            case 0:
                return Block_type.fission;
            case 1:
                return Block_type.right_solo;
            case 2:
                return Block_type.left_solo;
            case 3:
                return Block_type.left_Tow_way;
            case 4:
                return Block_type.right_Tow_way;
            default :
                return Block_type.normal ;
        }
    }

    //生成小鸟
    public void Spwn_Fly_Bird ()
    {
        
        // Nothing happens until bird_time seconds have passed since the last attempt.
        if (Time.time < last_bird_time + bird_time )
        {
            return;
        }
        // The spawn chance is spwn_rate: with 0.3, rolls 0 to 69 (70 of 100 values) skip.
        if ( Random.Range(0, 100) < (1 - spwn_rate ) * 100)
        {
            // A failed roll waits a whole cooldown before the next one.
            last_bird_time = Time.time;
            return;
        }
        //定义时间
        bird_time = Random.Range(min_spwn_bird_time, max_spwn_bird_time);
        //生成数量
        int count = Random.Range(0,3);
        // count is 0, 1 or 2 because the integer upper bound 3 is excluded; ids is passed to every
        // Get_random call in the loop.
        List <int > ids = new List<int>();
        //生成方式
        for (int i = 0; i < count; i++)
        {
            int id = SigleManger< Random_unique> .instatnce.Get_random(Can_move_point.Count, ids);
            GameObject bird = SigleManger< PoolManager> .instatnce.spwnObj("Prefab/Obstacle/enemy/bird");
            // Birds appear at height 2, one block length further ahead than the chosen point,
            // measured from the manager.
            bird.transform.position = new Vector3(Can_move_point[id].x, 2, transform.position.z + Can_move_point[id].z + Block_Length);
        }
        // A successful attempt also restarts the wait, now using the freshly rolled bird_time.
        last_bird_time = Time.time;
    }
}
