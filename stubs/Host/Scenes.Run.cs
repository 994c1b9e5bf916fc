// Stand-in for the Unity player: the builder of the game scene (SampleScene).
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static void SampleScene()
        {
            var gm = Obj("Ground_Manager").AddComponent<Ground_Manager>();
            gm.Start_Move_Speed = 10;
            gm.Max_Move_Speed = 25;
            gm.Max_Speed_need_Time = 12;
            gm.Up_Speed_CD = 3;
            gm.Min_Swicth_Block_Time = 10;
            gm.Max_Swicth_Block_Time = 14;
            gm.Block_Length = 100;
            gm.Obstacle_Gap_distance = 25;
            // These three lane points have the same x values, -3, 0 and 3, as the left, center and
            // right markers built just below.
            gm.Can_move_point = new List<Vector3> { new Vector3(-3, 1.5f, 0), new Vector3(0, 1.5f, 0), new Vector3(3, 1.5f, 0) };
            gm.spwn_rate = 0.3f;
            gm.min_spwn_bird_time = 5;
            gm.max_spwn_bird_time = 10;

            // The markers are built in the order left, center, right, so the index of each entry
            // in move_point_list matches the order of the points in Can_move_point.
            var lanes = new[] { -3, 0, 3 }.Select((x, i) => { var p = Obj(new[] { "left_point", "center_point", "right_point" }[i]); p.transform.position = new Vector3(x, 0, 0); return p.transform; }).ToList();

            var body = Obj("Player");
            body.layer = LayerMask.NameToLayer("Player");
            var player = body.AddComponent<Player>();
            player.Horizontal_speed = 10;
            player.move_point_list = lanes;
            player.Full_speed = 1.5f;
            player.Jump_Speed = 1.5f;
            player.Slide_time = 1;
            player.Attack_duration = 0.3f;
            player.Attack_Lv = 1;
            player.attack_range = 1.5f;
            player.attack_point = new Vector3(0, 1, 1);
            var pm = body.AddComponent<Player_manager>();
            pm.head_aromr = Pieces(body, "Head");
            pm.body_aromr = Pieces(body, "Body");
            pm.trousers_aromr = Pieces(body, "Leg");
            pm.food_aromr = Pieces(body, "Foot");
            pm.Sword = Pieces(body, "Sword");
            pm.Bow = Obj("Bow", body);
            pm.Bow.AddComponent<Animator>();
            pm.Bow.SetActive(false);
            pm.player_skin = Obj("skin", body).AddComponent<SkinnedMeshRenderer>();
            pm.steve = Resources.Load<Material>("Skin/steve");
            pm.Skin_cai = Resources.Load<Material>("Skin/skin_Cai");
            var health = body.AddComponent<Health_manager>();
            health.maxhealth = 3;
            body.AddComponent<Animator>();
            var capsule = body.AddComponent<CapsuleCollider>();
            capsule.center = Vector3.up;
            capsule.height = 2;
            capsule.radius = 0.5f;
            var fx = Obj("FXV_manager", body);
            foreach (var n in new[] { attack_VXF.Up_attack, attack_VXF.Down_attack, attack_VXF.Right_attack, attack_VXF.Left_attack })
                Obj(n, fx).AddComponent<ParticleSystem>();
            fx.AddComponent<FXV_manager>();

            var cam = Obj("Main Camera");
            cam.transform.position = new Vector3(0, 5, -8);
            cam.AddComponent<Animator>();
            var cm = cam.AddComponent<Camera_Manager>();
            cm.cloud_Contain = Obj("clouds");
            for (int i = 0; i < 3; i++)
            {
                var cloud = Obj("cloud", cm.cloud_Contain);
                cloud.transform.position = new Vector3(-40 + 40 * i, 60, 800 * i);
                cloud.AddComponent<Cloud_Move>().move_speed = 20;
            }
            cm.normli_sky = Resources.Load<Material>("Sky/normal");
            cm.endarea_sky = Resources.Load<Material>("Sky/end");
            health.onhurt.AddListener(cm.Snake_Camera);
            health.onDead.AddListener(pm.Ondead_player);

            var input = Obj("Inputsystem").AddComponent<Inputsystem>();
            input.password = new List<input_type> { input_type.Up, input_type.Up, input_type.Down, input_type.Down, input_type.Left, input_type.Right, input_type.Left, input_type.Right };
            Obj("Achievement_Count").AddComponent<Achievement_Count>();
            Obj("VXF_Manager").AddComponent<VXF_Manager>().stop_time = 0.15f;

            var canvas = UI("Canvas");
            var score = canvas.AddComponent<Score_Manager>();
            score.tmp = Tmp("score_txt", canvas);
            score.jump_count = Tmp("jump_txt", canvas, "0");
            var hp = UI("Health_Bar", canvas);
            var bar = hp.AddComponent<Health_Bar>();
            bar.Health_Bar_Back = UI("back", hp);
            bar.Health_Bar_Item = UI("items", hp);
            var ab = UI("Aromr_Bar", canvas);
            var armour = ab.AddComponent<Aromr_Bar>();
            armour.Aromr_Back_contain = UI("backs", ab);
            armour.Aromr_Icon_contain = UI("icons", ab);
            foreach (var part in new[] { "Head", "Body", "Leg", "Foot" })
            {
                UI(part, armour.Aromr_Back_contain).AddComponent<Image>();
                UI(part, armour.Aromr_Icon_contain).AddComponent<Image>();
            }
            var info = UI("Arrow_info", canvas);
            var state = info.AddComponent<Game_State_Info>();
            state.Arrow_Count_Info = Tmp("arrow_count", info);
            state.arrow_icon = UI("arrow_icon", info).AddComponent<Image>();
            var pause = Btn("pause_btn", canvas, null);
            var back = pause.gameObject.AddComponent<Back_btn>();
            pause.onClick.AddListener(back.Spwn_Puase_Btn_play);
            pause.onDown.AddListener(() => back.play_push_anim(pause.gameObject));
            pause.onUp.AddListener(() => back.play_Up_anim(pause.gameObject));
        }

        static TextMeshProUGUI Tmp(string name, GameObject parent, string text = "")
        {
            var t = UI(name, parent).AddComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }
    }
}
