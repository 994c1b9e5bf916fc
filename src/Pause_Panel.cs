/*
 * Runs a pause panel that freezes game time and audio while it is enabled and restores both when
 * it leaves. OnEnable calls Show_Self, sets the return button for the current scene, and resets
 * size and position. Each navigation button calls Hide_Self, which returns the panel to the pool,
 * before switching scenes. Leaving CreatScene first fires Set_Aromr_Value and Save_Data, so the
 * equipment chosen there is applied and saved.
 */
using TMPro;
using UnityEngine;

public class Pause_Panel : MonoBehaviour
{
    public GameObject Retrun_btn;

    public GameObject Creat_Btn;

    public TextMeshProUGUI tmp;

    public GameObject score_input;
    private void OnEnable()
    {
        Show_Self();
        Check_Cur_Scene();

        // Size and position are reset on every enable, giving a 600 by 390 panel at the parent's
        // centre each time.
        GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 390f);
        GetComponent<RectTransform>().localPosition = Vector2.zero;
    }

    public void Check_Cur_Scene()
    {
        // The return button is hidden in CreatScene and shown in any other scene; an unassigned
        // button is skipped.
        if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "CreatScene")
        {
            if (Retrun_btn != null)
            {
                Retrun_btn.SetActive(false);
            }
        }
        else
        {
            if (Retrun_btn != null)
            {
                Retrun_btn.SetActive(true);
            }
        }
    }

    public void Open_Menu_Panel()
    {
        if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "CreatScene")
        {
            // Both events reach Player_Equip_Panel: the first passes the worn armor to the armor
            // manager, and the second writes the slots to the save.
            SigleManger<EventManager>.instatnce.InvokEvent("Set_Aromr_Value");
            SigleManger<EventManager>.instatnce.InvokEvent("Save_Data");
        }
        Hide_Self();
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("Main_Menu");
    }

    public void Open_Creat_Panel()
    {
        Hide_Self();
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("CreatScene");
    }

    public void Open_Game_Panel()
    {
        if (SigleManger<Scene_Manager>.instatnce.Cur_Scene() == "CreatScene")
        {
            SigleManger<EventManager>.instatnce.InvokEvent("Set_Aromr_Value");
            SigleManger<EventManager>.instatnce.InvokEvent("Save_Data");
        }
        Hide_Self();
        SigleManger<Scene_Manager>.instatnce.Swicth_Scene("SampleScene");
    }

    public void Open_Score_input()
    {
        score_input.SetActive(true);
    }

    public void again_game_panel()
    {
        Open_Game_Panel();
    }

    public void Updata_Score()
    {
        if(tmp  == null)
        {
            return;
        }
        tmp.text = SigleManger_Mono<Score_Manager>.Instance.Cur_Score.ToString();
    }

    public void Hide_Self()
    {
        // Undoes Show_Self: time runs again, false is sent through turn_off_Input, and the object
        // goes back to the pool under its own name.
        Time.timeScale = 1;
        SigleManger<EventManager>.instatnce.InvokEvent<bool>("turn_off_Input", false);
        SigleManger<PoolManager>.instatnce.PushObj(transform.name, gameObject);

        SigleManger_Mono<Audio_Manager>.Instance.Audio_Playe();
        // The background track is chosen by the scene name at this moment, which for the
        // navigation buttons is before Swicth_Scene is called.
        SigleManger_Mono<Audio_Manager>.Instance.playe_bgm(SigleManger<Scene_Manager>.instatnce.Cur_Scene());
    }

    public void Show_Self()
    {
        Time.timeScale = 0;
        SigleManger_Mono<Audio_Manager>.Instance.audio_ban();
        SigleManger_Mono<Audio_Manager>.Instance.Pause_Bgm();
        Updata_Score();
    }

    public void play_push_anim(GameObject obj)
    {
        // Paired with play_Up_anim: multiplying by 0.8 and then dividing by 0.8 brings a scale of
        // 1 back to 1, so each press needs its release.
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }

    public void play_Up_anim(GameObject obj)
    {
        obj.transform.localScale /= 0.8f;
    }
}
