/*
 * Tests of the first-run guide and the pause panel, driven through Play with taps and swipes. A
 * guide tip halts the game by setting Time.timeScale to 0 and silencing effects and music until
 * the matching swipe; the pause panel does the same and also sets Is_Stop. WaitForTip is the
 * shared poll between steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// Polls in 0.1 second steps, at most 40 of them, and returns the Tip_Panel, or null if
        /// none appeared.
        /// </summary>
        static Tip_Panel WaitForTip(Play play)
        {
            for (int i = 0; i < 40 && Object.FindAnyObjectByType<Tip_Panel>() == null; i++) play.Do("wait 0.1");
            return Object.FindAnyObjectByType<Tip_Panel>();
        }

        [Fact]
        public void A_new_save_runs_the_guide_whose_tips_wait_for_their_swipe_and_the_last_box_ends_it()
        {
            // A new save builds the guide_block ground instead of Init_block.
            using var play = Play.Run(newGame: true);
            play.Do("wait 0.1");
            Assert.NotNull(GameObject.Find("Prefab/Ground_block/guide_block"));
            var tip = WaitForTip(play);
            Assert.Equal("向上滑动 跳过障碍", tip.tmp.text);
            Assert.Equal(0, Time.timeScale);
            Assert.False(Audio_Manager.Instance.SXF_auido.enabled || Audio_Manager.Instance.BGM_Auido.isPlaying);
            // A wrong swipe leaves the tip up; only the swipe it names closes it and restores time
            // and sound.
            play.Do("swipe down", "wait 0.5");
            Assert.True(tip.gameObject.activeSelf);
            play.Do("swipe up");
            Assert.False(tip.gameObject.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Audio_Manager.Instance.SXF_auido.enabled && Audio_Manager.Instance.BGM_Auido.isPlaying);

            // The later tips ask for down, left and right, in that order.
            foreach (var swipe in new[] { "down", "left", "right" })
            {
                Assert.NotNull(WaitForTip(play));
                play.Do("swipe " + swipe);
            }
            // Polls for up to 6 seconds for the last box to clear Is_NewGame. Answering every tip
            // keeps health at 3 and leaves the achievement unearned.
            for (int i = 0; i < 60 && SaveManager.Instance.game_data.Is_NewGame; i++) play.Do("wait 0.1");
            Assert.False(SaveManager.Instance.game_data.Is_NewGame);
            Assert.Equal(3, Player_manager.Instance.health.Cur_health);
            Assert.False(Achievement_manager.Instance.acm_data_dict[Achievement_Name.开小差是吧].Is_get);

            // Restarting after the guide builds Init_block, so a save that is no longer new skips
            // the guide.
            play.Do("tap pause_btn", "tap again_btn", "wait 0.1");
            Assert.NotNull(GameObject.Find("Prefab/Ground_block/Init_block"));
            Assert.Null(GameObject.Find("Prefab/Ground_block/guide_block"));
        }

        // Jumping early, the Up tip comes in the air: its swipe makes no second jump and the player lands on the obstacle.
        [Fact]
        public void A_player_who_jumps_before_the_tip_is_hurt_by_the_guide_obstacle_and_earns_its_achievement()
        {
            using var play = Play.Run(newGame: true);
            play.Do("wait 1.05", "swipe up");
            WaitForTip(play);
            play.Do("swipe up", "wait 1");
            // Landing on the guide obstacle costs one health, 3 to 2.
            Assert.Equal(2, Player_manager.Instance.health.Cur_health);
            Assert.True(Achievement_manager.Instance.acm_data_dict[Achievement_Name.开小差是吧].Is_get);
        }

        [Fact]
        public void The_pause_panel_stops_time_sound_and_input_and_its_buttons_resume_restart_and_leave()
        {
            using var play = Play.Run();
            play.Do("wait 0.5", "tap pause_btn");
            Assert.Equal(0, Time.timeScale);
            Assert.False(Audio_Manager.Instance.SXF_auido.enabled || Audio_Manager.Instance.BGM_Auido.isPlaying);
            Assert.True(Inputsystem.Instance.Is_Stop);
            // While paused, a swipe left neither moves the ground nor shifts the player off x 0.
            float z = Object.FindAnyObjectByType<Ground_Move>().transform.position.z;
            play.Do("swipe left", "wait 1");
            Assert.Equal(z, Object.FindAnyObjectByType<Ground_Move>().transform.position.z);
            Assert.Equal(0f, Player_manager.Instance.player.transform.position.x);

            play.Do("tap resume_btn");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Audio_Manager.Instance.SXF_auido.enabled && Audio_Manager.Instance.BGM_Auido.isPlaying);
            Assert.False(Inputsystem.Instance.Is_Stop);

            // Again restarts with a new Player_manager and time running.
            var first = Player_manager.Instance;
            play.Do("tap pause_btn", "tap again_btn");
            Assert.NotSame(first, Player_manager.Instance);
            Assert.Equal(1, Time.timeScale);

            // With the player dead, the pause button opens no panel.
            Player_manager.Instance.Is_dead = true;
            play.Do("tap pause_btn");
            Assert.Null(Object.FindAnyObjectByType<Pause_Panel>());
            Player_manager.Instance.Is_dead = false;
            // The stored Weapon_ston is the head armour equipped from CreatScene's equip view.
            // Pausing there offers no resume, and Again starts a run wearing it.
            SaveManager.Instance.Save_Unequip_Aromr_data.Add(new Weapon_ston(10, 1));
            play.Do("tap pause_btn", "tap creat_btn", "wait 0.1");
            Assert.Equal("CreatScene", Stage.SceneName);
            play.Do("tap equip_view_btn", "tap Weapon_Slot(Clone)", "tap pause_btn");
            Assert.Null(GameObject.Find("resume_btn"));
            play.Do("tap again_btn", "wait 0.1");
            Assert.True(Player_manager.Instance.health.Armor_Dict.ContainsKey(Equip_type.Head));
            // Leaving for the menu from a pause restores time.
            play.Do("tap pause_btn", "tap creat_btn", "wait 0.1", "tap pause_btn", "tap menu_btn");
            Assert.Equal("Main_Menu", Stage.SceneName);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
