// Stand-in for the Unity player: the scene builders. Each creates its scene's objects with the game's
// components, the inspector values and the button wiring the scripts need.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Stage.Register(Scene_name.LoadScene, LoadScene);
            Stage.Register(Scene_name.Menu_Scene, Main_Menu);
            Stage.Register(Scene_name.Game_Scene, SampleScene);
            Stage.Register(Scene_name.Creat_Scene, CreatScene);
            Stage.Register(Scene_name.setting_Scene, Setting);
        }

        // Every sound name the scripts play.
        static readonly string[] Sounds = "Button Bow dead shoot arrow attack take aromr_Block player_hurt Creat equip menu_BGM game_BGM foot_Foreset foot_Icearea foot_Desert foot_Endarea creeper_Boom darkman_dash"
            .Split(' ').Concat(new[] { "zombie", "skeleton", "creeper", "darkman", "fireman", "bird" }.SelectMany(e => new[] { e + "_hurt", e + "_dead" })).ToArray();

        static void LoadScene()
        {
            var gm = Obj("GameManager");
            var items = gm.AddComponent<Item_Manager>();
            items.unit_spwn_Count_Min = 3;
            items.unit_spwn_Count_Max = 6;
            gm.AddComponent<Arom_Manager>();
            // GetField looks up the field by name on the component's own type. If no field has
            // that name, GetField returns null and SetValue throws.
            Set(gm.AddComponent<SaveManager>(), "Save_name", "Game_Data");
            var audio = gm.AddComponent<Audio_Manager>();
            audio.SXF_auido = gm.AddComponent<AudioSource>();
            audio.BGM_Auido = gm.AddComponent<AudioSource>();
            audio.UI_Audio = gm.AddComponent<AudioSource>();
            // Every sound name gets a list holding one clip, loaded from Audio/ plus that name.
            // The six enemy names add a _hurt and a _dead entry each, so zombie gives zombie_hurt
            // and zombie_dead, for 31 names in all.
            audio.Audio_Contain = Sounds.Select(n => new Audio_Contain { Audio_Name = n, audio_list = new List<AudioClip> { Resources.Load<AudioClip>("Audio/" + n) } }).ToList();
            var arrows = gm.AddComponent<Arrow_manager>();
            arrows.Shoot_Point = new Vector3(0, 1.2f, 0.6f);
            arrows.shoot_Direct = Vector3.forward;
            gm.AddComponent<GameManager>();
            // After GameManager, so its Start (the 13:14 check) runs once the save and achievements are loaded.
            gm.AddComponent<Achievement_manager>();

            var canvas = UI("Canvas");
            var load = UI("Load_Panel", canvas).AddComponent<Load_Panel>();
            Btn("load_btn", load.gameObject, load.load_game);
        }

        static void Main_Menu()
        {
            var canvas = UI("Canvas");
            var menu = UI("Menu_Panel", canvas).AddComponent<Menu_Panel>();
            menu.start_btn = MenuBtn(menu, "start_btn", menu.Start_Game);
            menu.creat_btn = MenuBtn(menu, "creat_btn", menu.Open_Creat_Panel);
            menu.setting_btn = MenuBtn(menu, "setting_btn", menu.Open_Setting_Panel);
            menu.exit_btn = MenuBtn(menu, "exit_btn", menu.Exit_Game);
            MenuBtn(menu, "like_btn", menu.Dianzhang_btn);

            var line = UI("Menu_Time_line", canvas).AddComponent<Menu_Time_line>();
            line.Back_Ground = Obj("Back_Ground");
            line.title = UI("title", line.gameObject).AddComponent<Image>();
            line.vesion_txt = Label("vesion_txt", line.gameObject);
            line.cai_btn = Btn("cai_btn", line.gameObject, line.change_skin_cai).gameObject;
            line.steve_btn = Btn("steve_btn", line.gameObject, line.change_skin_steve).gameObject;
            line.cai_btn.SetActive(false);
            line.steve_btn.SetActive(false);

            IdleModel();
        }

        static GameObject MenuBtn(Menu_Panel menu, string name, UnityAction click)
        {
            var b = Btn(name, menu.gameObject, click);
            var an = b.gameObject.AddComponent<Animator>();
            b.onDown.AddListener(() => menu.play_push_anim(an));
            b.onUp.AddListener(() => menu.play_Up_anim(an));
            return b.gameObject;
        }

        // The player model of the menu and crafting scenes, with its armour models named by material.
        static player_idel IdleModel()
        {
            var model = Obj("player_idel");
            model.AddComponent<Animator>();
            var idle = model.AddComponent<player_idel>();
            idle.skin_render = Obj("skin", model).AddComponent<SkinnedMeshRenderer>();
            idle.skin_render.material = Resources.Load<Material>("Skin/steve");
            idle.head_aromr = Pieces(model, "Head");
            idle.body_aromr = Pieces(model, "Body");
            idle.trousers_aromr = Pieces(model, "Leg");
            idle.food_aromr = Pieces(model, "Foot");
            idle.Sword = Pieces(model, "Sword");
            idle.Bow = Obj("Bow", model);
            idle.Bow.SetActive(false);
            return idle;
        }

        static List<GameObject> Pieces(GameObject model, string part)
        {
            var holder = Obj(part, model);
            // Each holder gets four inactive pieces in Material_type order: Wood, Iron, Gold,
            // Diamond. The index of a piece in the list is therefore the material's enum value.
            return new[] { "Wood", "Iron", "Gold", "Diamond" }.Select(m => { var p = Obj(m, holder); p.SetActive(false); return p; }).ToList();
        }

        // ---- helpers ----
        static GameObject Obj(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        static GameObject UI(string name, GameObject parent = null)
        {
            var go = Obj(name, parent);
            go.AddComponent<RectTransform>();
            go.layer = LayerMask.NameToLayer("UI");
            return go;
        }

        static Text Label(string name, GameObject parent, string text = "")
        {
            var t = UI(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static Button Btn(string name, GameObject parent, UnityAction click)
        {
            var go = UI(name, parent);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (click != null) b.onClick.AddListener(click);
            return b;
        }

        // An inspector value on a private serialized field.
        static void Set(object target, string field, object value)
            => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
