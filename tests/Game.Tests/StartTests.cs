/*
 * Boots a fresh game and checks the defaults a new save gets. It then checks that load reaches the
 * menu and that a changed music volume survives a restart.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void Boot_makes_a_new_game_reaches_the_menu_and_reads_the_save_back()
        {
            using var play = new Play();
            Assert.True(SaveManager.Instance.game_data.Is_NewGame);
            // A new game is expected to have 36 achievements, 21 unlock entries, music at 0.7 and
            // the steve skin.
            Assert.Equal(36, Achievement_manager.Instance.acm_data_dict.Count);
            Assert.Equal(21, SaveManager.Instance.acm_data.Unloc_equip_list.Count);
            Assert.Equal(0.7f, Audio_Manager.Instance.BGM_Auido.volume);
            Assert.Equal(skin_type.steve, GameManager.Instance.cur_Skin);

            play.Do("tap load_btn", "wait 0.1");
            Assert.Equal("Main_Menu", Stage.SceneName);

            SaveManager.Instance.game_data.BGM_Volume = 0.4f;
            play.Restart();
            // After Restart the save is no longer new, the music volume of 0.4 is read back, and
            // the effects volume keeps its 0.7 default.
            Assert.False(SaveManager.Instance.game_data.Is_NewGame);
            Assert.Equal(0.4f, Audio_Manager.Instance.BGM_Auido.volume);
            Assert.Equal(0.7f, Audio_Manager.Instance.SXF_auido.volume);
            Assert.Equal(36, Achievement_manager.Instance.acm_data_dict.Count);
        }
    }
}
