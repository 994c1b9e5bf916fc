/*
 * Collects per-run player statistics and turns them into achievement progress. Awake subscribes
 * eight handlers to named events on the EventManager singleton, and OnDestroy removes the same
 * eight with the same names and type arguments. Handlers count kills, hits, items and arrows, and
 * forward each one to Achievement_manager through add_acm_Count, which counts toward a goal, or
 * Get_Achievement, which unlocks at once. Update adds frame time to game_time until Game_Over sets
 * End_Game, and each frame Time_Count checks time thresholds against the counters and the input
 * flags set by Input_Linter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Achievement_Count : MonoBehaviour
{
    /// <summary>
    /// Seconds of scaled play time, summed from Time.deltaTime in Update. It stops growing once
    /// End_Game is set.
    /// </summary>
    public float game_time;
    public int kill_Count;
    public int hurt_Count;
    public int item_Count;
    public int Arrow_use_count;
    public bool Is_Take_Item;
    /// <summary>
    /// Set only by Game_Over. It stops Update from counting time, and a pending one_health_time
    /// coroutine then skips its award.
    /// </summary>
    bool End_Game;
    /// <summary>
    /// Set by Input_Linter on a jump input. Time_Count reads it to decide whether the no-jump award
    /// applies.
    /// </summary>
    bool is_Jump;
    /// <summary>
    /// Set by Input_Linter on any input at all.
    /// </summary>
    bool Is_Input;

    /// <summary>
    /// A latch so that one_Health starts the 60-second coroutine at most once for this component.
    /// </summary>
    bool Is_Oneblood;
    private void Awake()
    {
        // Each handler's parameter type must match the generic argument given here. The
        // RemoveEvent calls in OnDestroy must repeat the same name and type to unsubscribe.
        SigleManger<EventManager>.instatnce.AddEvent<enemy_type>("Kill_Count", Kill_Count);
        SigleManger<EventManager>.instatnce.AddEvent<enemy_type>("Hurt_Count", Hurt_Count);
        SigleManger<EventManager>.instatnce.AddEvent<Material_type>("Item_Count", Item_Count);
        SigleManger<EventManager>.instatnce.AddEvent("Check_player_OnBlock", Check_player_OnBlock);
        SigleManger<EventManager>.instatnce.AddEvent("one_Health", one_Health);
        SigleManger<EventManager>.instatnce.AddEvent("arrow_Count", arrow_Count);
        SigleManger<EventManager>.instatnce.AddEvent<enemy_type>("Game_Over", Game_Over);
        SigleManger<EventManager>.instatnce.AddEvent<input_type>("Input_Linter", Input_Linter);


    }
    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<enemy_type>("Kill_Count", Kill_Count);
        SigleManger<EventManager>.instatnce.RemoveEvent<enemy_type>("Hurt_Count", Hurt_Count);
        SigleManger<EventManager>.instatnce.RemoveEvent<Material_type>("Item_Count", Item_Count);
        SigleManger<EventManager>.instatnce.RemoveEvent("Check_player_OnBlock", Check_player_OnBlock);
        SigleManger<EventManager>.instatnce.RemoveEvent("one_Health", one_Health);
        SigleManger<EventManager>.instatnce.RemoveEvent("arrow_Count", arrow_Count);
        SigleManger<EventManager>.instatnce.RemoveEvent<enemy_type>("Game_Over", Game_Over);
        SigleManger<EventManager>.instatnce.RemoveEvent<input_type>("Input_Linter", Input_Linter);
    }

    public void Hurt_Count(enemy_type type)
    {
        switch (type)
        {
            case enemy_type.skeleton:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.草船借箭, 1);
                break;
            case enemy_type.creeper:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.向我开炮, 1);
                break;
        }
    }

    public void Kill_Count(enemy_type type)
    {
        switch (type)
        {
            case enemy_type.zombie:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.僵尸克星, 1);
                break;
            case enemy_type.endman:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.露出鸡脚了吧, 1);
                break;
        }
        // Checked on every kill, whatever the enemy type, so killing any enemy at attack level 1
        // counts toward this achievement.
        if (SigleManger_Mono<Player_manager>.Instance.player.Attack_Lv == 1)
        {
            Debug.Log("ddd");
            SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name._1974年在东南亚打自由搏击, 1);
        }
        kill_Count++;
    }
    public void arrow_Count()
    {
        Arrow_use_count++;
        // From the 50th call on, every call asks for the unlock. Get_Achievement returns early
        // once Is_get is true, so the repeats have no effect.
        if (Arrow_use_count >= 50)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.biabiabia);
        }
    }
    public void Item_Count(Material_type type)
    {
        switch (type)
        {
            case Material_type.Wood:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.十年树木百年树人, 1);
                break;
            case Material_type.Iron:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.金属大师, 1);
                break;
        }
        item_Count++;
    }

    /// <summary>
    /// Called every frame from Update. Thresholds that have already passed request their
    /// achievement again each frame, and Get_Achievement ignores names that are already unlocked.
    /// </summary>
    public void Time_Count()
    {
        // Once 30 seconds have passed with no jump, or with no input at all, the matching
        // achievement is granted.
        if (game_time >= 30)
        {
            if (!is_Jump)
            {
                SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.空格键坏了);
            }
            if (!Is_Input)
            {
                SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.菜鸡克高手);
            }
        }

        // Requires a full minute without a single Item_Count event.
        if (game_time >= 60 && item_Count == 0)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.没有那世俗的欲望);
        }


        if (game_time >= 600)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.根本停不下来);
        }
    }
    public void Game_Over(enemy_type dead_type)
    {
        // Set first, so Update stops adding time and a pending one_health_time finds the game
        // ended.
        End_Game = true;
        StopCoroutine(one_health_time());
        switch (dead_type)
        {
            case enemy_type.piston:
                SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.二向箔);
                break;
            case enemy_type.dragon:
                SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.七分熟, 1);
                break;
            case enemy_type.Full:
                if (item_Count == 0 && kill_Count == 0)
                {
                    SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.是你吗杰洛特);
                }
                break;
        }

        // Passes the final score from Score_Manager so Achievement_manager can compare it with the
        // previous game's score.
        SigleManger_Mono<Achievement_manager>.Instance.compare_Score(SigleManger_Mono<Score_Manager>.Instance.Cur_Score);
        if (game_time <= 10)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.菜就多练);
        }
        // The window is 319.5 to 320.5 seconds, exclusive. For example, game_time 319.7 gives
        // |−0.3| < 0.5 and the award is granted, while 320.6 misses. 320 seconds is 5 minutes 20
        // seconds.
        if (Mathf.Abs(game_time - 320) < 0.5f)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.我在520睡觉);
        }
        if (game_time >= 60 && kill_Count == 0)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.怪物保护协会);
        }
        // Counted on every game over, whatever else was awarded.
        SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.失败的MAN, 1);
    }

    private void Update()
    {
        // After Game_Over, time stops counting and the per-frame threshold checks stop too.
        if (End_Game)
            return;
        game_time += Time.deltaTime;
        Time_Count();
    }

    public void Input_Linter(input_type direct)
    {
        // Raised for every input, before the jump test.
        SigleManger<EventManager>.instatnce.InvokEvent("Update_jump_Counht");
        if (direct == input_type.jump)
        {
            is_Jump = true;
            SigleManger_Mono<Achievement_manager>.Instance.add_acm_Count(Achievement_Name.唱跳rap, 1);
        }
        // Input is passed on to Inputsystem after it is recorded, so this handler sits between the
        // input event and the input system.
        SigleManger_Mono<Inputsystem>.Instance.listen_Poss(direct);
        Is_Input = true;
    }


    public void one_Health()
    {
        if (Is_Oneblood)
            return;
        Is_Oneblood = true;
        StartCoroutine(one_health_time());
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so pausing through timeScale delays the award.
    /// </summary>
    IEnumerator one_health_time()
    {
        yield return new WaitForSeconds(60);
        if (!End_Game)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.不残血不会玩是吧);
        }
    }
    /// <summary>
    /// Scans the player's current armor for any Foot piece. An empty armor list counts as barefoot
    /// and grants the award.
    /// </summary>
    public void Check_player_OnBlock()
    {
        bool Is_on = false;
        foreach (var item in SigleManger_Mono<Arom_Manager>.Instance.Cur_Player_Armor)
        {
            if (item.Equip_Point == Equip_type.Foot)
            {
                Is_on = true;
                break;
            }
        }
        if (!Is_on)
        {
            SigleManger_Mono<Achievement_manager>.Instance.Get_Achievement(Achievement_Name.光脚的不怕穿鞋的);

        }

    }


}
