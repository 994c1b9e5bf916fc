/*
 * A pickup in the world. Each frame, once the player is within Teked_range, it moves toward them
 * and is collected when closer than 0.5. It also returns itself to the pool once it falls 5 units
 * behind the player on z. init_self places it through the caller's callback before copying type
 * and score from the data.
 */
using UnityEngine;
using UnityEngine.Events;

public class Item_object : MonoBehaviour
{
    public Material_type type;//种类
    public Sprite Icon;//物品图标
    public int Score;//分数
    public float Teked_range;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data">相关物品数据</param>
    /// <param name="action">位置参数</param>
    public void init_self(Item_Data data, UnityAction action)
    {
        action();
        type = data.mate_type;
        Score = data.Score;
        // An item without an icon leaves the current icon unchanged.
        if (data.Icon == null) return;
        Icon = data.Icon;
    }

    void Start()
    {
        
    }
    public virtual void Update()
    {
        Take_be_player();
        if (transform.position.z - SigleManger_Mono<Player_manager>.Instance.transform.position.z < -5)
        {
            Call_back();
        }
    }

    /// <summary>
    /// 靠近角色
    /// </summary>
    public virtual void Take_be_player()
    {
        if (Vector3.Distance(transform.position ,SigleManger_Mono<Player_manager>.Instance.player.transform.position)
            < Teked_range )
        {
            //移动距离
            Vector3 Direction = (SigleManger_Mono<Player_manager>.Instance.player.transform.position - transform.position).normalized;
            // Speed grows with the ground speed rate: 16 plus 32 times the rate, so a rate of 0.5
            // gives 32 units per second.
            transform.Translate(Direction * (16 + SigleManger_Mono<Ground_Manager>.Instance.Speed_rate*16*2) * Time.deltaTime, Space.World);
            //获得物品 销毁物体
            if (Vector3.Distance(transform.position, SigleManger_Mono<Player_manager>.Instance.player.transform.position)
                < 0.5f )
            {
                // Pooled first, then the pickup effects, then the count in Item_Manager's run
                // cache.
                Call_back();
                Get_Item();
                SigleManger_Mono<Item_Manager>.Instance.Get_Item(type);
            }
        }

    }
    /// <summary>
    /// 获取种类
    /// </summary>
    public virtual void Get_Item()
    {
        SigleManger<EventManager>.instatnce.InvokEvent<string>("Player_Audio","take");
        SigleManger<EventManager>.instatnce.InvokEvent<int>("Add_Score", Score);
        SigleManger<EventManager>.instatnce.InvokEvent<Material_type>("Item_Count", type);
    }
    public virtual void Call_back()
    {
        // Pooled under the object's name, so that name has to match the path it was spawned from.
        SigleManger<PoolManager>.instatnce.PushObj(this.name, this.gameObject);
    }
}
