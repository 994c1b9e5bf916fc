/*
 * Tests that start from the main menu, either with new Play() or by leaving a run through the
 * pause panel. They cover the menu buttons, the like panel, skins, achievement unlocks with their
 * toast, trophies and page, a time-of-day achievement, settings sliders, the score page and scene
 * music. Acm looks up an achievement's data by name, and several tests read the JSON written under
 * play.Folder/save.
 */
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        static Achievement_Data Acm(string name) => Achievement_manager.Instance.acm_data_dict[name];

        [Fact]
        public void The_menu_shows_the_version_and_worn_armour_and_its_buttons_lead_on()
        {
            // With these Run arguments the player wears gold head armour, which the menu's idle
            // figure shows too.
            using var play = Play.Run(false, 30);
            play.Do("tap pause_btn", "tap menu_btn", "wait 0.1");
            Assert.Equal("Game_1.0", Object.FindAnyObjectByType<Menu_Time_line>().vesion_txt.text);
            Assert.True(GameObject.Find("player_idel").transform.Find("Head/Gold").gameObject.activeSelf);
            // Each button opens its scene, and back_btn returns to the menu before the next one;
            // exit sets Stage.Quitting.
            play.Do("tap setting_btn", "wait 0.1");
            Assert.Equal("Setting", Stage.SceneName);
            play.Do("tap back_btn", "tap creat_btn");
            Assert.Equal("CreatScene", Stage.SceneName);
            play.Do("tap back_btn", "tap exit_btn");
            Assert.True(Stage.Quitting);
        }

        [Fact]
        public void The_like_panel_earns_its_achievement_once_then_shows_a_tip_and_gives_one_more_health()
        {
            using var play = new Play();
            // The first press of dianzan_btn earns the achievement, shows its toast and saves
            // isClick; a second press shows the tip instead.
            play.Do("tap load_btn", "tap like_btn", "tap dianzan_btn");
            Assert.True(Acm(Achievement_Name.一键三连这次一定).Is_get);
            Assert.Equal("一键三连，这次一定", Object.FindAnyObjectByType<Achievement_Show_ui>().tmp.text);
            Assert.True(SaveManager.Instance.game_data.isClick);
            var panel = Object.FindAnyObjectByType<dainzhang_panel>();
            Assert.False(panel.Tip_txt.activeSelf);
            play.Do("tap dianzan_btn");
            Assert.True(panel.Tip_txt.activeSelf);
            play.Do("tap close_btn");
            Assert.False(panel.gameObject.activeSelf);
            // Close only hides the panel, so like_btn brings back the same object.
            play.Do("tap like_btn");
            Assert.True(panel.gameObject.activeSelf);
            // After the like, the next run starts with 4 health, one above the usual 3.
            play.Do("tap start_btn", "wait 0.1");
            Assert.Equal(4, Player_manager.Instance.health.Cur_health);
        }

        [Fact]
        public void Skin_buttons_appear_with_every_achievement_and_switch_the_saved_skin()
        {
            using var play = new Play();
            play.Do("tap load_btn");
            // The skin buttons stay hidden until every achievement is earned. Choosing one hides
            // its own button, saves Cur_skin 1 and carries into the run; steve_btn switches back.
            Assert.Null(GameObject.Find("cai_btn"));
            foreach (var name in Achievement_manager.Instance.acm_data_dict.Keys.ToList()) Achievement_manager.Instance.Get_Achievement(name);
            Assert.True(SaveManager.Instance.acm_data.Is_Get_All_Acm);
            play.Do("tap cai_btn");
            Assert.Equal("skin_Cai", Object.FindAnyObjectByType<player_idel>().skin_render.material.name);
            Assert.Null(GameObject.Find("cai_btn"));
            Assert.Contains("\"Cur_skin\": 1", File.ReadAllText(Path.Combine(play.Folder, "save", "Game_Data")));
            play.Do("tap start_btn", "wait 0.1");
            Assert.Equal("skin_Cai", Player_manager.Instance.player_skin.material.name);
            play.Do("tap pause_btn", "tap menu_btn", "wait 0.1", "tap steve_btn");
            Assert.Equal("steve", Object.FindAnyObjectByType<player_idel>().skin_render.material.name);
        }

        [Fact]
        public void Unlocks_show_a_toast_add_a_trophy_and_save_and_the_page_lists_them_with_masks_and_descriptions()
        {
            using var play = new Play();
            play.Do("tap load_btn");
            // Adding the full 20 kills unlocks the achievement. Its toast sits under Canvas, and
            // the Achievement save is rewritten at once.
            Achievement_manager.Instance.add_acm_Count(Achievement_Name.僵尸克星, 20);
            Assert.Equal("僵尸克星", Object.FindAnyObjectByType<Achievement_Show_ui>().tmp.text);
            Assert.Equal(GameObject.Find("Canvas").transform, Object.FindAnyObjectByType<Achievement_Show_ui>().transform.parent);
            // Carriage returns are stripped so the check on the start of Cup_List holds with
            // either line ending.
            Assert.Contains("\"Cup_List\": [\n    0,\n    1,", File.ReadAllText(Path.Combine(play.Folder, "save", "Achievement")).Replace("\r", ""));
            play.Do("wait 2.1");
            Assert.Null(Object.FindAnyObjectByType<Achievement_Show_ui>());

            play.Do("tap setting_btn", "wait 0.1");
            // The setting page counts this unlock as one iron trophy.
            Assert.Equal("1", GameObject.Find("iron_cup").GetComponent<UnityEngine.UI.Text>().text);
            play.Do("tap acm_btn");
            var slots = Object.FindObjectsOfType<Achievement_Slot>();
            // The page lists all 36 achievements and masks all but the unlocked one. A touch
            // closes a description, and reopening the page still shows 36 slots, not a second set.
            Assert.Equal(36, slots.Length);
            Assert.Equal(new[] { "僵尸克星" }, slots.Where(s => !s.Mask.activeSelf).Select(s => s.id_name));
            slots.Single(s => s.id_name == "僵尸克星").Open_Describe();
            Assert.Equal("击杀20只僵尸", Object.FindAnyObjectByType<Achievement_Describe>().descreibe.text);
            play.Do("touch");
            Assert.Null(Object.FindAnyObjectByType<Achievement_Describe>());
            play.Do("tap back_btn");
            Assert.True(GameObject.Find("set_panel") != null && GameObject.Find("acm_panel") == null);
            play.Do("tap acm_btn");
            Assert.Equal(36, Object.FindObjectsOfType<Achievement_Slot>().Length);

            // The pooled toast plays its clip again when it is reused.
            Achievement_manager.Instance.Get_Achievement(Achievement_Name.钻石恒久远);
            Assert.Equal("钻石恒久远", Object.FindAnyObjectByType<Achievement_Show_ui>().tmp.text);
            play.Do("wait 2.1");
            Assert.Null(Object.FindAnyObjectByType<Achievement_Show_ui>());
        }

        // The local clock is set by a TZif zone file whose one offset, in whole minutes, turns the present UTC
        // minute into 13:14.
        [Fact]
        public void A_start_at_13_14_local_time_earns_its_achievement()
        {
            string zone = Path.GetTempFileName();
            // Near the end of a minute it sleeps into the next, so the minute read here is still
            // current when the clock is checked.
            if (System.DateTime.UtcNow.Second >= 58) System.Threading.Thread.Sleep(2500);
            var now = System.DateTime.UtcNow.TimeOfDay;
            // Builds a 52-byte version 1 TZif file: the magic, header counts at 36 and 40
            // declaring one local time type and two designation bytes, that type's UTC offset in
            // seconds at 44, and the designation T with its terminating zero at 50.
            var tzif = new byte[44 + 8];
            "TZif"u8.CopyTo(tzif);
            BinaryPrimitives.WriteInt32BigEndian(System.MemoryExtensions.AsSpan(tzif, 36), 1);
            BinaryPrimitives.WriteInt32BigEndian(System.MemoryExtensions.AsSpan(tzif, 40), 2);
            // The offset turns the current UTC time into 13:14. At 09:30 UTC it is ((13 - 9) * 60
            // + 14 - 30) * 60 = 13440 seconds, 3 h 44 min ahead; at 20:00 it is -24360 seconds, 6
            // h 46 min behind.
            BinaryPrimitives.WriteInt32BigEndian(System.MemoryExtensions.AsSpan(tzif, 44), ((13 - now.Hours) * 60 + 14 - now.Minutes) * 60);
            tzif[50] = (byte)'T';
            File.WriteAllBytes(zone, tzif);
            // TZ points the runtime at the file, and ClearCachedData drops the local zone already
            // loaded, so DateTime.Now uses the new offset.
            System.Environment.SetEnvironmentVariable("TZ", zone);
            System.TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.Equal((13, 14), (System.DateTime.Now.Hour, System.DateTime.Now.Minute));
                using var play = new Play();
                Assert.True(Acm(Achievement_Name._1314准时启).Is_get);
                Assert.Equal("13:14准时启", Object.FindAnyObjectByType<Achievement_Show_ui>().tmp.text);
            }
            finally
            {
                // Restores the machine's zone even when an assertion fails.
                System.Environment.SetEnvironmentVariable("TZ", null);
                System.TimeZoneInfo.ClearCachedData();
                File.Delete(zone);
            }
        }

        [Fact]
        public void Counts_unlock_once_at_zero_unknown_names_are_ignored_trophies_go_by_tier_and_the_last_unlock_shows_the_skins()
        {
            using var play = new Play();
            int shown = 0;
            SigleManger<EventManager>.instatnce.AddEvent("Show_Skin_btn", () => shown++);
            var manager = Achievement_manager.Instance;
            // The count stops at zero. Adding 99 leaves need_Count at 1, and two adds of 5 take it
            // to 0, unlocking it once as an iron trophy.
            manager.add_acm_Count(Achievement_Name.唱跳rap, 99);
            Assert.Equal(1, Acm(Achievement_Name.唱跳rap).need_Count);
            Assert.False(Acm(Achievement_Name.唱跳rap).Is_get);
            manager.add_acm_Count(Achievement_Name.唱跳rap, 5);
            manager.add_acm_Count(Achievement_Name.唱跳rap, 5);
            Assert.Equal(0, Acm(Achievement_Name.唱跳rap).need_Count);
            Assert.Equal(1, manager.iron_count);
            // Names not in the table are ignored by both calls, and a repeated Get counts once.
            // That makes three unlocks, two iron and one diamond, with Achievement_Count at 33.
            manager.add_acm_Count("没有这个成就", 1);
            manager.Get_Achievement("没有这个成就");
            manager.Get_Achievement(Achievement_Name.钻石恒久远);
            manager.Get_Achievement(Achievement_Name.钻石恒久远);
            manager.Get_Achievement(Achievement_Name.二向箔);
            Assert.Equal((0, 2, 0, 1), (manager.wood_count, manager.iron_count, manager.gold_count, manager.diamond_count));
            Assert.Equal(33, SaveManager.Instance.acm_data.Achievement_Count);
            // Unlocking the rest fires Show_Skin_btn just once, and the four tiers total 36.
            foreach (var name in manager.acm_data_dict.Keys.ToList()) manager.Get_Achievement(name);
            Assert.Equal(1, shown);
            Assert.Equal(36, manager.wood_count + manager.iron_count + manager.gold_count + manager.diamond_count);
        }

        [Fact]
        public void Sliders_set_and_label_the_volumes_which_are_kept_and_the_score_page_ranks_the_top_four()
        {
            using var play = new Play();
            foreach (var s in new[] { 50, 400, 90, 300, 120 }) SaveManager.Instance.game_data.score_info.Add(new Score_info("p" + s, "1.00", s));
            play.Do("tap load_btn", "tap setting_btn", "wait 0.1", "slide sfx_slider 0.35", "slide bgm_slider 0.72");
            // Labels show the volume in tenths rounded up: 0.35 reads 4 and 0.72 reads 8.
            Assert.Equal("游戏音量:4", GameObject.Find("SFX_txt").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("背景音量:8", GameObject.Find("BGM_txt").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(0.72f, Audio_Manager.Instance.BGM_Auido.volume);
            // The effects slider drives UI_Audio now, and SXF_auido holds the same value after a
            // restart.
            Assert.Equal(0.35f, Audio_Manager.Instance.UI_Audio.volume);

            play.Do("tap score_btn");
            // Only the four best scores show, highest first, and the saved list is cut to those
            // four, so 50 drops out.
            Assert.Equal(new[] { 400, 300, 120, 90 }, Object.FindObjectsOfType<Score_item>().Select(i => int.Parse(i.score_text.text)));
            Assert.Equal(4, SaveManager.Instance.game_data.score_info.Count);
            play.Do("tap close_btn", "tap back_btn");
            Assert.Equal("Main_Menu", Stage.SceneName);
            play.Restart();
            Assert.Equal((0.35f, 0.72f), (Audio_Manager.Instance.SXF_auido.volume, Audio_Manager.Instance.BGM_Auido.volume));
        }

        [Fact]
        public void Music_follows_the_scene_effects_play_a_clip_by_name_and_nothing_plays_while_paused()
        {
            using var play = new Play();
            var audio = Audio_Manager.Instance;
            play.Do("tap load_btn");
            Assert.Equal("menu_BGM", audio.BGM_Auido.clip.name);
            Assert.True(audio.BGM_Auido.isPlaying && audio.BGM_Auido.loop);
            // Clearing Is_NewGame makes start skip the guide.
            SaveManager.Instance.game_data.Is_NewGame = false;
            play.Do("tap start_btn", "wait 0.1");
            Assert.Equal("game_BGM", audio.BGM_Auido.clip.name);
            // Player_Audio plays the named effect clip once; while paused it plays nothing, so the
            // last one-shot is still take.
            SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "take");
            Assert.Equal("take", audio.SXF_auido.lastOneShot.name);
            play.Do("tap pause_btn");
            Assert.False(audio.BGM_Auido.isPlaying);
            SigleManger<EventManager>.instatnce.InvokEvent("Player_Audio", "player_hurt");
            Assert.Equal("take", audio.SXF_auido.lastOneShot.name);
            play.Do("tap menu_btn");
            Assert.Equal("menu_BGM", audio.BGM_Auido.clip.name);
        }
    }
}
