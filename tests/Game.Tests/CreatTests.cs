/*
 * xUnit tests that drive the crafting screen through the Play helper and the game's singletons.
 * They check how saved and picked-up materials merge into the bag, and how a recipe stages
 * materials into the grid. They also check how crafting, clearing, equipping and leaving change
 * the bag, the armor counts and the save file. Each test seeds SaveManager before tapping
 * load_btn, so that the load picks up the seed, and disposes its Play through using. Bag reads a
 * material that is missing from the dictionary as zero.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CreatTests
    {
        static Item_Data Item(Material_type m) => Item_Manager.Instance.Item_dict[m];
        static int Bag(Material_type m) => Creat_Manager.Instance.Slot_dic.TryGetValue(Item(m), out int n) ? n : 0;

        // The save holds 60 wood and 10 iron, this run picked up 5 wood.
        static Play Crafting()
        {
            var play = new Play();
            SaveManager.Instance.Save_item_Data.Add(Item(Material_type.Wood), 60);
            SaveManager.Instance.Save_item_Data.Add(Item(Material_type.Iron), 10);
            Item_Manager.Instance.Get_Item(Material_type.Wood);
            for (int i = 0; i < 4; i++) Item_Manager.Instance.Get_Item(Material_type.Wood);
            play.Do("tap load_btn", "tap creat_btn", "wait 0.1");
            return play;
        }

        [Fact]
        public void The_bag_merges_save_and_run_a_recipe_fills_the_grid_craft_makes_pieces_and_arrows_and_leaving_saves()
        {
            using var play = Crafting();
            // 60 wood from the save plus the 5 picked up makes 65, and the run's own list is
            // emptied once it has been merged.
            Assert.Equal(65, Bag(Material_type.Wood));
            Assert.Empty(Item_Manager.Instance.Cur_Had_Item);

            play.Do("tap open_Head", "tap WoodHead");
            // The head recipe takes 65 − 15 = 50 wood, placed in grid slots 0, 1, 2, 3 and 5.
            Assert.Equal(15, Bag(Material_type.Wood));
            Assert.Equal(new[] { 0, 1, 2, 3, 5 }, Creat_Manager.Instance.Creat_table_Slot.Select((s, i) => (s, i)).Where(p => p.s.item_Data != null).Select(p => p.i));
            play.Do("tap creat_btn");
            Assert.Equal(1, Creat_Manager.Instance.Cur_Aromr_dict.Single(p => p.Key.Aromr_name == "WoodHead").Value.Weapon_count);
            Assert.All(Creat_Manager.Instance.Creat_table_Slot, s => Assert.Null(s.item_Data));

            play.Do("tap return_btn", "tap open_Arrow", "tap Arrow_recipe", "tap creat_btn");
            // The arrow recipe uses 15 − 7 = 8 wood and yields 4 arrows, which the arrow slot's
            // text also shows.
            Assert.Equal(4, Arrow_manager.Instance.Arrow_Count);
            Assert.Equal("4", Object.FindAnyObjectByType<Arrow_Slot>().tmp.text);
            Assert.Equal(7, Bag(Material_type.Wood));

            play.Do("tap back_btn");
            Assert.Equal("Main_Menu", Stage.SceneName);
            string save = File.ReadAllText(Path.Combine(play.Folder, "save", "Game_Data"));
            // Leaving for the menu writes armor id 10, the arrow count and the 7 wood left into
            // the save file.
            Assert.Contains("\"Aromr_Id\": 10", save);
            Assert.Contains("\"Arrow_Count\": 4", save);
            Assert.Contains("\"Count\": 7", save);
        }

        [Fact]
        public void The_bag_never_goes_below_zero_a_short_recipe_fills_in_part_and_clear_returns_it()
        {
            using var play = Crafting();
            var iron = Item(Material_type.Iron);
            // Taking more than the bag holds never leaves a negative count: absent gold stays
            // absent, and iron's 10 − 25 removes the key.
            Creat_Manager.Instance.Change_Slot_dict(Item(Material_type.Gold), -5);
            Assert.Equal(0, Bag(Material_type.Gold));
            Creat_Manager.Instance.Change_Slot_dict(iron, -25);
            Assert.False(Creat_Manager.Instance.Slot_dic.ContainsKey(iron));
            Creat_Manager.Instance.Change_Slot_dict(iron, 20);

            // With only 20 iron the recipe fills two slots and empties the bag. The recipe is then
            // incomplete, so creat_btn is hidden while clear_btn shows.
            play.Do("tap open_Head", "tap IronHead");
            Assert.Equal(2, Creat_Manager.Instance.Creat_table_Slot.Count(s => s.item_Data == iron));
            Assert.Equal(0, Bag(Material_type.Iron));
            Assert.True(GameObject.Find("clear_btn") != null);
            Assert.Null(GameObject.Find("creat_btn"));
            play.Do("tap clear_btn");
            Assert.Equal(20, Bag(Material_type.Iron));
            Assert.All(Creat_Manager.Instance.Creat_table_Slot, s => Assert.Null(s.item_Data));
        }

        // Parts that go back to the bag, for another recipe or on a save, take their staged piece with them.
        [Fact]
        public void Parts_sent_back_to_the_bag_leave_nothing_to_craft()
        {
            using var play = new Play();
            SaveManager.Instance.Save_item_Data.Add(Item(Material_type.Wood), 100);
            SaveManager.Instance.Save_item_Data.Add(Item(Material_type.Iron), 10);
            SaveManager.Instance.Save_Unequip_Aromr_data.Add(new Weapon_ston(14, 1));
            play.Do("tap load_btn", "tap creat_btn", "wait 0.1");

            play.Do("tap open_Head", "tap WoodHead", "tap return_btn", "tap open_Arrow", "tap Arrow_recipe", "tap creat_btn");
            // Opening the arrow recipe sent the staged head wood back, so only the seeded piece 14
            // is in the dictionary.
            Assert.Equal(4, Arrow_manager.Instance.Arrow_Count);
            Assert.Equal(new[] { 14 }, Creat_Manager.Instance.Cur_Aromr_dict.Keys.Select(k => k.Aromr_Id));

            play.Do("tap return_btn", "tap open_Head", "tap WoodHead", "tap equip_view_btn", "tap Weapon_Slot(Clone)", "tap creat_view_btn", "tap creat_btn");
            Assert.Empty(Creat_Manager.Instance.Cur_Aromr_dict);
            // 100 − 8 for the arrows gives 92. The second staging of 50 went back when the equip
            // view saved, so creat_btn crafted nothing.
            Assert.Equal(92, Bag(Material_type.Wood));
        }

        [Fact]
        public void Equipping_fills_the_slot_shows_the_model_a_full_set_earns_its_achievement_and_the_run_wears_it()
        {
            using var play = new Play();
            var save = SaveManager.Instance;
            foreach (var id in new[] { 10, 11, 12, 13, 20, 50 }) save.Save_Unequip_Aromr_data.Add(new Weapon_ston(id, id == 10 ? 2 : 1));
            play.Do("tap load_btn", "tap creat_btn", "wait 0.1", "tap equip_view_btn");
            var slots = Object.FindObjectsOfType<Weapon_Slot>().ToDictionary(w => w.Cur_Aromr_Data.Aromr_Id);
            Assert.Equal(2, slots[10].Weapon_count);

            slots[20].Equip_Weapon();
            slots[10].Equip_Weapon();
            // Equipping 10 after 20 brings 20 back at count 1, and the idle model shows the wood
            // head and not the iron one.
            Assert.Equal(1, Creat_Manager.Instance.Cur_Aromr_dict.Single(p => p.Key.Aromr_Id == 20).Value.Weapon_count);
            Assert.True(GameObject.Find("player_idel").transform.Find("Head/Wood").gameObject.activeSelf);
            Assert.False(GameObject.Find("player_idel").transform.Find("Head/Iron").gameObject.activeSelf);
            foreach (var id in new[] { 11, 12, 13, 50 }) slots[id].Equip_Weapon();
            // Once all six pieces are equipped, the full set earns the achievement and the bow is
            // owned.
            Assert.True(Achievement_manager.Instance.acm_data_dict[Achievement_Name._123木头人].Is_get);
            Assert.True(Arrow_manager.Instance.Have_Bow);

            play.Do("tap slot_Foot");
            // Tapping a filled slot unequips it and shows the empty icon.
            Assert.Equal(Creat_Manager.Instance.empty_icon, GameObject.Find("slot_Foot").GetComponent<Image>().sprite);
            Arrow_manager.Instance.Arrow_Count = 5;
            play.Do("tap back_btn", "wait 0.1");
            Assert.True(GameObject.Find("player_idel").transform.Find("Leg/Wood").gameObject.activeSelf);
            // Line endings are normalized so that the indented JSON matches whatever the
            // platform's newline is. The equipped list starts with 10.
            Assert.Contains("\"Equip_Aromr\": [\n    10,", File.ReadAllText(Path.Combine(play.Folder, "save", "Game_Data")).Replace("\r", ""));

            play.Restart();
            play.Do("tap load_btn", "tap start_btn", "wait 1.2");
            // The new run wears head, body, leg and bow, with no foot because it was unequipped
            // before the save.
            Assert.Equal(new[] { Equip_type.Head, Equip_type.Body, Equip_type.Leg, Equip_type.Bow }, Player_manager.Instance.health.Armor_Dict.Keys.OrderBy(k => k));
            Assert.True(Player_manager.Instance.Bow.activeSelf);
            play.Do("touch", "wait 0.1");
            // One touch fires one arrow: 5 − 1 = 4, with a single Arrow_logic in the scene.
            Assert.Equal(4, Arrow_manager.Instance.Arrow_Count);
            Assert.Single(Object.FindObjectsOfType<Arrow_logic>());
        }
    }
}
