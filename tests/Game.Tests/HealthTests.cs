/*
 * Tests of the player's health: damage from contact and from direct onHurt_player calls, the death
 * sequence and game-over panel, armour absorbing hits by body part, pickups, and the saved
 * game-over record. Hit skips enemies and hurts the given part as a normal enemy would.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HealthTests
    {
        static void Hit(Equip_type part) => Player_manager.Instance.onHurt_player(part, enemy_type.normali);

        static int Hearts() => GameObject.Find("items").transform.childCount - Object.FindObjectsOfType<Transform>().Count(t => t.name == "UI/Health/Health" && !t.gameObject.activeInHierarchy && t.parent?.name == "items");

        [Fact]
        public void Hits_cost_health_until_death_pauses_the_run_plays_the_arc_and_opens_the_game_over_panel()
        {
            using var play = Play.Run();
            play.Do("wait 1.2");
            // The unarmoured zombie keeps hurting while in contact: one health is gone after 0.5
            // seconds, leaving 2 heart images, and all of it after 2 more.
            var zombie = Play.Spawn("Prefab/Obstacle/enemy/Zombie", new Vector3(0, 0, 1.2f)).GetComponent<enem_zombie>();
            zombie.Armor_Lv = 0;
            play.Do("wait 0.5");
            Assert.Equal(2, Player_manager.Instance.health.Cur_health);
            Assert.Equal(2, GameObject.Find("items").GetComponentsInChildren<Image>().Length);

            play.Do("wait 2");
            Assert.Equal(0, Player_manager.Instance.health.Cur_health);
            // Death stops the game and the ground. A second later the player is dead and raised
            // above 1 in y by the arc; 1.5 seconds after that, the Over_Panel opens under
            // Score_Manager with time stopped.
            Assert.True(Player_manager.Instance.Is_dead && GameManager.Instance.game_stop);
            Assert.Equal(0, Ground_Manager.Instance.Cur_Move_Speed);
            play.Do("wait 1");
            Assert.True(Player_manager.Instance.player.isdead);
            Assert.True(Player_manager.Instance.player.transform.position.y > 1);
            play.Do("wait 1.5");
            Assert.NotNull(GameObject.Find("UI/Over_Panel"));
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(Score_Manager.Instance.transform, GameObject.Find("UI/Over_Panel").transform.parent);
        }

        [Fact]
        public void Armour_takes_hits_on_its_part_a_body_hit_falls_to_the_legs_and_one_health_is_announced_once()
        {
            // With these Run arguments, the player starts with wooden head armour and leg armour,
            // shown as the Head and Leg icons.
            using var play = Play.Run(false, 10, 22);
            var health = Player_manager.Instance.health;
            int oneHealth = 0;
            SigleManger<EventManager>.instatnce.AddEvent("one_Health", () => oneHealth++);
            play.Do("wait 0.1");
            Assert.Equal(new[] { "Head", "Leg" }, GameObject.Find("icons").GetComponentsInChildren<Image>().Select(i => i.name));
            Assert.True(GameObject.Find("Player").transform.Find("Head/Wood").gameObject.activeSelf);

            // A head hit takes the head armour instead of health, hides the Wood model and empties
            // its icon.
            Hit(Equip_type.Head);
            Assert.Equal(3, health.Cur_health);
            Assert.False(health.Armor_Dict.ContainsKey(Equip_type.Head));
            Assert.False(GameObject.Find("Player").transform.Find("Head/Wood").gameObject.activeSelf);
            Assert.Equal(0f, Object.FindObjectsOfType<Image>().Single(i => i.name == "Head" && i.transform.parent.name == "icons").fillAmount);

            // A body hit falls to the leg armour: its value drops to 1 and its icon fills to 0.5,
            // so it started at 2. The next body hit wears it out, and the third costs health, 3 to
            // 2.
            Hit(Equip_type.Body);
            Assert.Equal(3, health.Cur_health);
            Assert.Equal(1, health.Armor_Dict[Equip_type.Leg].Cur_Aromr_value);
            Assert.Equal(0.5f, GameObject.Find("icons").GetComponentsInChildren<Image>().Single(i => i.name == "Leg").fillAmount);
            Hit(Equip_type.Body);
            Hit(Equip_type.Body);
            Assert.Equal(2, health.Cur_health);
            Assert.Equal(0, oneHealth);
            // one_Health fires once, on the step from 2 to 1, and not again at 0; a further hit
            // leaves health at 0.
            Hit(Equip_type.Foot);
            Assert.Equal(1, oneHealth);
            Hit(Equip_type.Foot);
            Assert.Equal(0, health.Cur_health);
            Assert.Equal(1, oneHealth);
            Hit(Equip_type.Foot);
            Assert.Equal(0, health.Cur_health);
        }

        [Fact]
        public void Pickups_add_score_and_materials_arrow_pickups_add_arrows_and_the_game_over_name_is_saved()
        {
            using var play = Play.Run();
            // By 1.05 seconds the score is 10. The wood pickup, item ID 1, adds another 10, puts
            // one wood in stock and lowers the wood achievement count to 99.
            play.Do("wait 1.05");
            Assert.Equal(10, Score_Manager.Instance.Cur_Score);
            Play.Spawn("Prefab/Item/Wood", new Vector3(0, 0.5f, 1.8f)).GetComponent<Item_object>().init_self(SaveManager.Instance.ID_to_Item(1), () => { });
            play.Do("wait 0.3");
            Assert.Equal(20, Score_Manager.Instance.Cur_Score);
            var wood = Item_Manager.Instance.Item_dict[Material_type.Wood];
            Assert.Equal(1, Item_Manager.Instance.Cur_Had_Item[wood]);
            Assert.Equal(99, Achievement_manager.Instance.acm_data_dict[Achievement_Name.十年树木百年树人].need_Count);
            // Collecting the arrow pickup brings the count to 3.
            Play.Spawn("Prefab/Item/Arrow_Item", new Vector3(0, 0.5f, 1.8f));
            play.Do("wait 0.3");
            Assert.Equal(3, Arrow_manager.Instance.Arrow_Count);
            // Two sideways swipes make the jump counter read 2.
            play.Do("swipe left", "swipe right");
            Assert.Equal("2", Score_Manager.Instance.jump_count.text);

            // Three unarmoured body hits end the run; the record is then named through the
            // game-over panel.
            for (int i = 0; i < 3; i++) Player_manager.Instance.onHurt_player(Equip_type.Body, enemy_type.normali);
            play.Do("wait 2.5");
            int score = Score_Manager.Instance.Cur_Score;
            play.Do("tap record_btn", "type name_input Ann", "tap submit_btn", "tap menu_btn");
            Assert.Equal("Main_Menu", Stage.SceneName);
            // The single saved record holds the typed name and the final score, and it is written
            // to the Game_Data file in this run's folder.
            var record = SaveManager.Instance.game_data.score_info.Single();
            Assert.Equal(("Ann", score), (record.Name, record.score));
            Assert.Contains("\"Name\": \"Ann\"", File.ReadAllText(Path.Combine(play.Folder, "save", "Game_Data")));
        }
    }
}
