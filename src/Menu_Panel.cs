/*
 * Handles the main menu's buttons: starting the game through the scene loader's coroutine,
 * switching to the creation or settings scenes, quitting, and opening the buy panel from the pool.
 * It also drives each button's pressed look through the Animator's poss flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Panel : MonoBehaviour
{
    public GameObject start_btn;//开始游戏
    public GameObject creat_btn;//隔壁装配页面
    public GameObject exit_btn;//退出按钮
    public GameObject setting_btn;//设置

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Start_Game()
    {
        // The coroutine runs on this component, so it continues only while this object stays
        // active.
        StartCoroutine(SigleManger<Scene_Manager>.instatnce.Loading_game_scene("SampleScene"));
    }

    public void Open_Creat_Panel()
    { 
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("CreatScene");
    }

    public void Exit_Game()
    {
        Application.Quit();
    }

    public void Open_Setting_Panel()
    {
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("Setting");
    }

    public void play_push_anim(Animator an)
    {
        an.SetBool("poss", true);
        // Press sets poss to true and plays the click sound; play_Up_anim clears poss again on
        // release.
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }

    public void Dianzhang_btn()
    {
        SigleManger<PoolManager>.instatnce.spwnObj("UI/BuyPanel", transform.parent);
    }

    public void play_Up_anim(Animator an)
    {
        an.SetBool("poss", false);

    }
}
