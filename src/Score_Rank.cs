/*
 * Shows the top saved scores as pooled UI rows. Each time it is enabled, it first destroys any
 * rows already placed in the container, but only the first time. It then reads the save manager's
 * score list, sorts it from high to low, keeps at most four, writes those back to the save and
 * spawns one row for each. Close_self returns the rows and the panel to the pool and sets a title
 * through an event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
public class Score_Rank : MonoBehaviour
{
    public GameObject score_contain;

    public List<Score_item> Score_item_list;
    public List<Score_info> Score_info_list;

    private bool is_Init = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        Init_list();
        Show_self();
    }
    public void Init_list()
    {
        // is_Init makes this removal of the rows already under score_contain run only on the first
        // enable.
        if (is_Init)
            return;
        is_Init = true;
        Score_item_list = new List<Score_item>();
        Score_info_list = new List<Score_info>();

        score_contain.GetComponentsInChildren(Score_item_list);

        if (Score_item_list.Count < 1)
            return;

        foreach (var score_item in Score_item_list)
        {
            Destroy(score_item.gameObject);
        }

    }
    /// <summary>
    /// Selection sort, high to low, done in place on the save list: pass i swaps any larger later
    /// score into place i and then keeps it. Example: 5, 9, 7 gives 9 after pass 0, then 7, then 5.
    /// </summary>
    public void Init_Rank(List<Score_info> save_info)
    {
        Score_item_list.Clear();
        Score_info_list.Clear();

        if(save_info == null || save_info.Count < 1)
        { return; }


        for (int i = 0; i < save_info.Count; i++)
        {
            for (int j = i; j < save_info.Count; j++)
            {
                if(save_info[i].score < save_info[j].score)
                {
                    Score_info Score_Info = save_info[i];
                    save_info[i] = save_info[j];
                    save_info[j] = Score_Info;
                }
            }

            Score_info_list.Add(save_info[i]);

            // The fourth kept entry ends the loop and rewrites the save with those four. With
            // fewer than four entries the save is not rewritten, though the swaps above have
            // already reordered that list.
            if(Score_info_list.Count == 4)
            {
                UPdata_Save_Data();
                return;
            }
        }

    }
    //更新保存 数据
    public void UPdata_Save_Data()
    {
        // Replaces the saved score list's contents with the kept entries, then triggers a save.
        SigleManger_Mono<SaveManager>.Instance.game_data.score_info.Clear();

        foreach (Score_info item in Score_info_list)
        {
            SigleManger_Mono<SaveManager>.Instance.game_data.score_info.Add(item);
        }

        SigleManger_Mono<SaveManager>.Instance.Shot_Save_Data();
    }
    //实例化
    public void Spwn_Score_item()
    {

        if (Score_info_list == null || Score_info_list.Count < 1)
            return;

        foreach (Score_info item in Score_info_list)
        {
            // Each row comes from the pool under this resource path and is parented to
            // score_contain.
            var score_obj = SigleManger<PoolManager>.instatnce.spwnObj("UI/Score_Panel/score_info_item",score_contain.transform);
            
            score_obj.GetComponent<Score_item>().init_score_item(item);

            Score_item_list.Add(score_obj.GetComponent<Score_item>());
        }
    }
    
    public void Show_self()
    {
        Init_Rank(SigleManger_Mono<SaveManager>.Instance.game_data.score_info);
        Spwn_Score_item();
    }
    public void Close_self()
    {
        if (Score_item_list.Count > 0)
        {
            foreach (Score_item item in Score_item_list)
            {
                SigleManger<PoolManager>.instatnce.PushObj(item.name, item.gameObject);
            }
        }

        // Resets the title text through the Set_Title_txt event before the panel itself is pooled
        // under its object name.
        SigleManger<EventManager>.instatnce.InvokEvent<string>("Set_Title_txt", "选 项 设 置");

        SigleManger<PoolManager>.instatnce.PushObj(this.name, this.gameObject);
    }
}
