/*
 * Persists across scenes and runs the startup sequence. It initialises the item manager, the
 * Arom_Manager table and the save manager, loads saved data, applies saved audio volumes and
 * restores the saved skin. It also switches scenes, pauses the game by zeroing the ground speed,
 * spawns pooled tip panels and saves skin changes.
 */
using UnityEngine;

public class GameManager : SigleManger_Mono<GameManager>
{
    public bool game_stop;
    public skin_type cur_Skin;

    public bool Is_Tip;

    private void Start()
    {
        DontDestroyOnLoad(this);
        Application.targetFrameRate = 60;

        SigleManger_Mono<Item_Manager>.Instance.Init_Item_Manager();
        SigleManger_Mono<Arom_Manager>.Instance.Init_Arom_table();
        // Save data must be loaded before Load_Setting and the skin restore read game_data, so
        // this order is required.
        SigleManger_Mono<SaveManager>.Instance.Init_Save_manager();
        SigleManger_Mono<SaveManager>.Instance.Load_Game_Data();
        SigleManger_Mono<Audio_Manager>.Instance.Load_Setting();
        Change_Cur_Skin(SigleManger_Mono<SaveManager>.Instance.game_data.Cur_skin);
    }
    #region 进入游戏前的指导
    public void Guide()
    {

    }
    #endregion
    #region 改变场景
    /// <summary>
    /// 加载变更界面场景
    /// </summary>
    public void Load_Creat_Scene()
    {
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("CreatScene");
    }
    /// <summary>
    /// 加载主界面
    /// </summary>
    public void Load_Mian_Scene()
    {
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("SampleScene");
    }
    #endregion
    #region 游戏暂停
    public void Pause_game()
    {
        game_stop = true;
        // Only the ground speed is zeroed here; recover_game clears the flag but does not set a
        // speed.
        SigleManger_Mono<Ground_Manager>.Instance.Cur_Move_Speed = 0;
    }
    public void recover_game()
    {
        game_stop = false;
    }
    #endregion
    #region Tip
    /// <summary>
    /// 显示提示文本
    /// </summary>
    /// <param name="Tip_txt"></param>
    public void Tip(string Tip_txt,input_type input_type)
    {
      // The tip panel is parented under the Score_Manager object.
      GameObject tip = SigleManger<PoolManager>.instatnce.spwnObj("UI/tip_panel",Score_Manager.Instance.transform);
        tip.GetComponent<Tip_Panel>().init_Tip_info(Tip_txt,input_type);
    }
    #endregion
    #region 改变皮肤
    public void Change_Cur_Skin(skin_type skin)
    {
        cur_Skin = skin;
        // Listeners receive "Show_Skin" first; then the choice is written into save data and saved
        // immediately.
        SigleManger<EventManager>.instatnce.InvokEvent<skin_type>("Show_Skin",cur_Skin);
        SigleManger_Mono<SaveManager>.Instance.game_data.Cur_skin = cur_Skin;
        SigleManger_Mono<SaveManager>.Instance.Shot_Save_Data();
    }
    #endregion
}
