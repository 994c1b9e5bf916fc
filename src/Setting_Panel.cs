/*
 * Drives the settings screen: two volume sliders read from and written to the audio manager, a
 * title line, and buttons that switch between the options view, the achievement view and a pooled
 * score panel. While enabled, it listens for Set_Title_txt and Open_Setting_panel. Back_Menu_panel
 * closes the achievement view if it is open, and otherwise leaves for the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting_Panel : SigleManger_Mono<Setting_Panel>
{
    //target--- 音量刻度的文字
    public Text SFX_tmp;  
    public Text BGM_tmp;

    public Text title_tmp;//整体的title

    public Slider sfx_slider;   //游戏音量slider

    public Slider bgm_slider;  //背景音量slider

    public GameObject acm_panel;

    public GameObject set_panel;

    public bool Is_Open_Panel;

    private void OnEnable()
    {
        // The sliders are reset from the stored volumes each time the panel is enabled.
        Updata_slider_bar();
        // Added on every enable and removed on disable.
        SigleManger<EventManager>.instatnce.AddEvent<string>("Set_Title_txt", Set_Title_txt);
        SigleManger<EventManager>.instatnce.AddEvent("Open_Setting_panel", Open_Setting_panel);
    }

    private void OnDisable()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<string>("Set_Title_txt", Set_Title_txt);
        SigleManger<EventManager>.instatnce.RemoveEvent("Open_Setting_panel", Open_Setting_panel);
    }

    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<string>("Set_Title_txt", Set_Title_txt);
        SigleManger<EventManager>.instatnce.RemoveEvent("Open_Setting_panel", Open_Setting_panel);
    }

    public void Updata_slider_bar()
    {
        sfx_slider.value = SigleManger_Mono<Audio_Manager>.Instance.SXF_volume;
        bgm_slider.value = SigleManger_Mono<Audio_Manager>.Instance.BGM_volume;
    }

    //接受参数，对SFX_tmp 的数值进行更新  
    public void change_SFX_audio_value(float value)
    {
        // The label shows the tenth-step of value plus one: 0.35 drops to 0.3, giving step 3 and
        // label 4. Any value under 0.1 gives step 0, which the check below shows as 0 instead of
        // 1.
        SFX_tmp.text = "游戏音量:" + ((value - value % 0.1f) * 10 + 1).ToString();
        if ((value - value % 0.1f) * 10 == 0)
        {
            SFX_tmp.text = "游戏音量:0";
        }
        SigleManger_Mono<Audio_Manager>.Instance.Set_SFX_audio(value);

    }

    //接受参数，对BGM_tmp 的数值进行更新  
    public void change_BGM_audio_value(float value)
    {
        // Uses the same mapping as the SFX label, so 0.35 shows 4 and anything under 0.1 shows 0.
        BGM_tmp.text = "背景音量:" + ((value - value % 0.1f) * 10 + 1).ToString();
        if ((value - value % 0.1f) * 10 == 0)
        {
            BGM_tmp.text = "背景音量:0";
        }
        SigleManger_Mono<Audio_Manager>.Instance.Set_BGM_audio(value);
    }

    public void Back_Menu_panel()
    {
        // Back closes the achievement view when it is open and returns to the options view; it
        // leaves the scene only from the options view.
        if(!acm_panel.activeSelf)
        {
            SigleManger<Scene_Manager>.instatnce.Swicth_Scene("Main_Menu");

        }
        else
        {
            // Expects an Achievement_Panel component on this same object.
            GetComponent<Achievement_Panel>().Close_panel();
            acm_panel.gameObject.SetActive(false);
            Open_Setting_panel();
        }
    }

    public void Open_Score_panel()
    {
        Set_Title_txt("积 分 排 行");
        // The score panel is spawned from the pool beside this panel, under the same parent.
        SigleManger<PoolManager>.instatnce.spwnObj("UI/Score_Panel/Score_Panel", transform.parent);
    }

    public void Open_Achievememt_Panel()
    {
        Set_Title_txt("成 就 页 面");
        GetComponent<Achievement_Panel>().Spwn_All_acm();
        acm_panel.SetActive(true);
        // The achievement view replaces the options view; Open_Setting_panel brings the options
        // back.
        set_panel.SetActive(false);
    }

    public void Open_Setting_panel()
    {
        Set_Title_txt("选 项 设 置");
        set_panel.SetActive(true);
    }

    public void Set_Title_txt(string txt)
    {
        title_tmp.text = txt;
    }

    public void Hide_Self()
    {
        Time.timeScale = 1;
        // Undoes Show_Self's time freeze and returns the panel to the pool under its object name.
        SigleManger<PoolManager>.instatnce.PushObj(transform.name, gameObject);
    }

    public void Show_Self()
    {
        Time.timeScale = 0;
    }

    public void play_push_anim(GameObject obj)
    {
        obj.transform.localScale *= 0.8f;
        SigleManger_Mono<Audio_Manager>.Instance.Play_Button("Button");
    }

    public void play_Up_anim(GameObject obj)
    {
        obj.transform.localScale /= 0.8f;
    }
}
