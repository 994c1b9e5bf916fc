/*
 * Runs the game for 260 steps of 0.25 s, which is 65 s of simulated time, and checks the ground
 * system after every step. It checks that three blocks are always moving, that speed never drops,
 * the order of biomes and skies, and the contents of the obstacle cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunTests
    {
        /// <summary>
        /// The number of obstacle points expected for each block_type, and only the types with 3
        /// lanes may spawn larger obstacles.
        /// </summary>
        static readonly Dictionary<string, int> Lanes = new Dictionary<string, int>
        {
            ["Normal"] = 3, ["Fission"] = 3, ["left_Tow_way"] = 2, ["right_Tow_way"] = 2, ["left_solo"] = 1, ["right_solo"] = 1,
        };

        [Fact]
        public void Blocks_scroll_and_recycle_biomes_cycle_speed_rises_and_birds_cells_and_items_appear()
        {
            using var play = new Play();
            SaveManager.Instance.game_data.Is_NewGame = false;
            play.Do("tap load_btn", "tap start_btn");
            Player_manager.Instance.health.maxhealth = 100;
            var ground = Ground_Manager.Instance;
            var biomes = new List<Ground_type> { ground.Cur_Ground_typ };
            var blocks = new HashSet<Ground_Move>();
            var skies = new List<string>();
            float speed = ground.Start_Move_Speed;
            int birds = 0, items = 0, cells = 0;
            for (int i = 0; i < 260; i++)
            {
                // Falling is the player's job; here the player stays over the ground.
                Player_manager.Instance.player.Start_Check = false;
                Stage.Run(0.25f);
                // Biomes and skies are recorded only when they change, so the lists hold the order
                // of the changes, not one entry per step.
                if (biomes.Last() != ground.Cur_Ground_typ) biomes.Add(ground.Cur_Ground_typ);
                if (RenderSettings.skybox != null && skies.LastOrDefault() != RenderSettings.skybox.name) skies.Add(RenderSettings.skybox.name);
                // Speed may rise or hold but never fall between steps, and at the end it is
                // expected to equal Max_Move_Speed.
                Assert.True(ground.Cur_Move_Speed >= speed);
                speed = ground.Cur_Move_Speed;
                var moving = Object.FindObjectsOfType<Ground_Move>();
                // Exactly three blocks are always expected, each between z -151 and 301, and
                // seeing more than six distinct ones over the run shows they are replaced while
                // the count stays at three.
                Assert.Equal(3, moving.Length);
                Assert.All(moving, b => Assert.InRange(b.transform.position.z, -151f, 301f));
                blocks.UnionWith(moving);
                birds = System.Math.Max(birds, Object.FindObjectsOfType<enemy_Bird>().Length);
                items = System.Math.Max(items, Object.FindObjectsOfType<Item_object>().Length);
                foreach (var cell in Object.FindObjectsOfType<Obstacle_cell_spwn>())
                {
                    Assert.Equal(Lanes[cell.block_type], cell.obstacle_point_list.Count);
                    Assert.Equal(Lanes[cell.block_type] == 3, cell.Can_Spwn_larger);
                    cells++;
                }
            }
            Assert.True(blocks.Count > 6);
            // The biome order wraps from Endarea back to Foreset, and the skies start with end and
            // then normal.
            Assert.Equal(new[] { Ground_type.Foreset, Ground_type.Icearea, Ground_type.Desert, Ground_type.Endarea, Ground_type.Foreset }, biomes.Take(5));
            Assert.Equal(new[] { "end", "normal" }, skies.Take(2));
            Assert.Equal(ground.Max_Move_Speed, speed);
            Assert.True(birds > 0 && items > 0 && cells > 0);
        }
    }
}
