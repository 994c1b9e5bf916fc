// Stand-in for the Unity player: the builder of the settings scene (Setting).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static void Setting()
        {
            var canvas = UI("Canvas");
            var panel = UI("Setting_Panel", canvas);
            var settings = panel.AddComponent<Setting_Panel>();
            var achievements = panel.AddComponent<Achievement_Panel>();
            settings.title_tmp = Label("title", panel, "选 项 设 置");
            settings.set_panel = UI("set_panel", panel);
            settings.SFX_tmp = Label("SFX_txt", settings.set_panel);
            settings.sfx_slider = UI("sfx_slider", settings.set_panel).AddComponent<Slider>();
            settings.sfx_slider.onValueChanged.AddListener(settings.change_SFX_audio_value);
            settings.BGM_tmp = Label("BGM_txt", settings.set_panel);
            settings.bgm_slider = UI("bgm_slider", settings.set_panel).AddComponent<Slider>();
            settings.bgm_slider.onValueChanged.AddListener(settings.change_BGM_audio_value);
            Btn("score_btn", settings.set_panel, settings.Open_Score_panel);
            Btn("acm_btn", settings.set_panel, settings.Open_Achievememt_Panel);

            settings.acm_panel = UI("acm_panel", panel);
            // Achievement_contain and the settings' acm_panel are the same object.
            achievements.Achievement_contain = settings.acm_panel;
            var cups = UI("cups", panel);
            achievements.wood_cup = Label("wood_cup", cups);
            achievements.iron_cup = Label("iron_cup", cups);
            achievements.gold_cup = Label("gold_cup", cups);
            achievements.diamond_cup = Label("diamond_cup", cups);
            Btn("back_btn", panel, settings.Back_Menu_panel);
        }
    }
}
