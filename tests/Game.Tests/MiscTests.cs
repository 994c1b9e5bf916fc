/*
 * Exercises the game's supporting pieces through the Play harness: the save folder in a temporary
 * directory, camera and scenery during a run, the TextMeshPro sample validators and dropdown
 * report, and the like panel link. Each test builds its own Play, drives it with command lines
 * passed to Do, and then inspects singletons and scene objects once the simulated time has passed.
 * Restart quits and starts the host again on the same folder, so a value set before it is still
 * there afterwards only if saving writes it and loading reads it back.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MiscTests
    {
        /// <summary>
        /// State is set in both the save data and the arrow manager before Restart, so the asserts
        /// after it show what the save round trip restores, including an iron_count of 1 after a
        /// single achievement.
        /// </summary>
        [Fact]
        public void Save_files_are_written_as_json_read_back_a_bad_file_starts_anew_and_delete_removes_the_folder()
        {
            using var play = new Play();
            string folder = Path.Combine(play.Folder, "save");
            Achievement_manager.Instance.Get_Achievement(Achievement_Name.二向箔);
            SaveManager.Instance.game_data.Arrow_Count = 7;
            Arrow_manager.Instance.Arrow_Count = 7;
            play.Restart();
            // Carriage returns are dropped before comparing, so the check holds whatever line
            // ending is written, and the file must be indented JSON that opens with a version
            // field.
            Assert.StartsWith("{\n  \"version\": \"1.0\"", File.ReadAllText(Path.Combine(folder, "Game_Data")).Replace("\r", ""));
            Assert.False(SaveManager.Instance.game_data.Is_NewGame);
            Assert.Equal(7, Arrow_manager.Instance.Arrow_Count);
            Assert.True(Achievement_manager.Instance.acm_data_dict[Achievement_Name.二向箔].Is_get);
            Assert.Equal(1, Achievement_manager.Instance.iron_count);

            // Overwriting the save with text that cannot parse means Start is expected to log a
            // read failure and fall back to a new-game state instead of throwing.
            File.WriteAllText(Path.Combine(folder, "Game_Data"), "{ not json");
            play.Start();
            Assert.Contains("读取失败", play.Log.ToString());
            Assert.True(SaveManager.Instance.game_data.Is_NewGame);

            // Delete_Data on a File_Save for the same folder and name is expected to remove the
            // whole save directory, not only the file.
            new File_Save(play.Folder, "Game_Data").Delete_Data();
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void The_camera_follows_within_its_limits_clouds_wrap_billboards_face_it_and_effects_run_their_course()
        {
            using var play = Play.Run();
            var camera = Camera_Manager.Instance.transform;
            var cloud = Object.FindObjectsOfType<Cloud_Move>().First();
            float z = cloud.transform.position.z;
            // One right swipe is expected to leave the camera at x 2, to two decimal places, while
            // the cloud moves towards negative z.
            play.Do("wait 0.2", "swipe right", "wait 1");
            Assert.Equal(2f, camera.position.x, 2);
            Assert.True(cloud.transform.position.z < z);
            // Placing the cloud at z -831 tests wrapping, since one 0.1 s step is expected to move
            // it to between 2390 and 2400.
            cloud.transform.position = new Vector3(0, 60, -831);
            play.Do("wait 0.1");
            Assert.InRange(cloud.transform.position.z, 2390f, 2400f);

            var item = Play.Spawn("Prefab/Item/Iron", new Vector3(3, 0.5f, 30));
            play.Do("wait 0.1");
            Assert.True(item.transform.forward == (camera.position - item.transform.position).normalized);

            // A hit is expected to slow time to 0.2, and 0.2 s of simulated waiting is expected to
            // restore it to 1.
            Player_manager.Instance.onHurt_player(Equip_type.Foot, enemy_type.normali);
            Assert.Equal(0.2f, Time.timeScale);
            play.Do("wait 0.2");
            Assert.Equal(1f, Time.timeScale);

            // The tail's first renderer is expected to be about half faded at 0.15 s and
            // deactivated by 0.35 s.
            var tail = Play.Spawn("Prefab/Weapon/tail", Vector3.zero).GetComponent<Arrow_Tail>();
            play.Do("wait 0.15");
            Assert.InRange(tail.pr_1.color.a, 0.4f, 0.6f);
            play.Do("wait 0.2");
            Assert.False(tail.gameObject.activeSelf);

            // These null checks use Unity's overloaded equality, so a destroyed marker counts as
            // null, and the marker is expected to go between 1.9 s and 2.1 s.
            var marker = Play.Spawn("VXF/end_point", Vector3.zero);
            play.Do("wait 1.9");
            Assert.True(marker != null);
            play.Do("wait 0.2");
            Assert.True(marker == null);

            var anim = new GameObject("anim").AddComponent<Animation>();
            anim.gameObject.AddComponent<anim_test>().play = true;
            play.Do("wait 0.1");
            Assert.True(anim.playCount >= 5);
        }

        [Fact]
        public void The_text_mesh_pro_samples_validate_digits_and_phone_numbers_and_report_the_dropdowns()
        {
            using var play = new Play();
            var field = new GameObject("digits").AddComponent<TMP_InputField>();
            field.inputValidator = new TMP_DigitValidator();
            // The digit validator keeps only the digits of the typed text, so a1b2c3 becomes 123.
            play.Do("type digits a1b2c3");
            Assert.Equal("123", field.text);
            field.inputValidator = new TMP_PhoneNumberValidator();
            // The phone validator drops the x and formats the ten digits as (123) 456-7890.
            play.Do("type digits 12x34567890");
            Assert.Equal("(123) 456-7890", field.text);

            var sample = new GameObject("dropdowns").AddComponent<DropdownSample>();
            var without = sample.gameObject.AddComponent<TMP_Dropdown>();
            var with = new GameObject("placeholder").AddComponent<TMP_Dropdown>();
            var text = sample.gameObject.AddComponent<TextMeshProUGUI>();
            // DropdownSample keeps these fields private, so reflection sets the text and both
            // dropdowns before OnButtonClick reads them.
            foreach (var (name, value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", without), ("dropdownWithPlaceholder", with) })
                typeof(DropdownSample).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(sample, value);
            with.value = -1;
            sample.OnButtonClick();
            Assert.Equal("Error: Please make a selection", text.text);
            (without.value, with.value) = (2, 1);
            sample.OnButtonClick();
            Assert.Equal("Selected values:\n2 - 1", text.text);
        }

        [Fact]
        public void The_link_on_the_like_panel_opens_its_page()
        {
            using var play = new Play();
            // Opening the page is checked through the captured log rather than on screen.
            play.Do("tap load_btn", "tap like_btn", "tap link_btn");
            Assert.Contains("open https://creator.example/profile", play.Log.ToString());
        }
    }
}
