/*
 * Play-mode tests that spawn enemy and obstacle prefabs around the player and drive each run with
 * scripted waits and swipes, or call OnHurt directly. They then check health, score, kill and
 * achievement counts, armour, pooling and the events enemies raise. Enemy<T> is the shared
 * spawner: it pins the armour level, so outcomes don't depend on the armour a spawn would
 * otherwise roll. Each test owns one run from Play.Run, which is disposed when the test ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Sets Armor_Lv and Armor_Value to the given level and passes it to Equip_Aromr. With the
        /// default of 0, one contact or attack is enough; with a higher level, hits first wear the
        /// armour down, as the armour test traces.
        /// </summary>
        static T Enemy<T>(string name, Vector3 at, int armour = 0) where T : obstacle_enemy
        {
            var e = Play.Spawn("Prefab/Obstacle/enemy/" + name, at).GetComponent<T>();
            e.Armor_Lv = e.Armor_Value = armour;
            e.Equip_Aromr(armour);
            return e;
        }

        [Fact]
        public void A_zombie_hurts_the_player_and_an_attack_kills_it_for_score_and_kill_counts()
        {
            using var play = Play.Run();
            play.Do("wait 1.2");
            int score = Score_Manager.Instance.Cur_Score;
            // Placed 1.2 units ahead, the zombie reaches the player within 0.1 seconds and takes
            // health from 3 to 2.
            var zombie = Enemy<enem_zombie>("Zombie", new Vector3(0, 0, 1.2f));
            play.Do("wait 0.1");
            Assert.Equal(2, Player_manager.Instance.health.Cur_health);

            // The swipe up is the attack. One kill adds 20 score and one kill to the counter, and
            // takes the zombie achievement's need_Count from 20 to 19.
            play.Do("swipe up", "wait 0.1");
            Assert.True(zombie.isdead);
            Assert.Equal(score + 20, Score_Manager.Instance.Cur_Score);
            Assert.Equal(1, Object.FindAnyObjectByType<Achievement_Count>().kill_Count);
            Assert.Equal(19, Achievement_manager.Instance.acm_data_dict[Achievement_Name.僵尸克星].need_Count);
            // After 1.5 seconds the body is deactivated, and the next spawn of the same prefab
            // hands back that very GameObject, so enemies are pooled and reused.
            play.Do("wait 1.5");
            Assert.False(zombie.gameObject.activeSelf);
            Assert.Same(zombie.gameObject, Play.Spawn("Prefab/Obstacle/enemy/Zombie", new Vector3(0, 0, 20)));
        }

        // Each kind hurts its own body part, named as its own kind.
        [Theory]
        [InlineData("Prefab/Obstacle/enemy/Fire_man", 0, 0, 1.2f, Equip_type.Body, enemy_type.normali)]
        [InlineData("Prefab/Obstacle/enemy/Skeleton", 0, 0, 12, Equip_type.Body, enemy_type.skeleton)]
        [InlineData("Prefab/Obstacle/enemy/DarkMan", 0, 0, 0.5f, Equip_type.Body, enemy_type.endman)]
        [InlineData("Prefab/Obstacle/enemy/bird", 0, 2, 12, Equip_type.Head, enemy_type.normali)]
        [InlineData("Prefab/Obstacle/Small_Obj/Foreset/Small_obstacle", 0, 0, 0.5f, Equip_type.Foot, enemy_type.normali)]
        [InlineData("Prefab/Obstacle/Small_Obj/Foreset/Medium_obstacle", 0, 0, 0.5f, Equip_type.Head, enemy_type.normali)]
        [InlineData("Prefab/Obstacle/Large_Obj/Piston", 0, 0, 0.5f, Equip_type.Foot, enemy_type.piston)]
        [InlineData("Prefab/Obstacle/Large_Obj/dragon_fire", 0, 0, 0.5f, Equip_type.Head, enemy_type.dragon)]
        [InlineData("Prefab/Obstacle/Large_Obj/Pigs_left", 0, 0, 0.5f, Equip_type.Body, enemy_type.normali)]
        [InlineData("Prefab/Obstacle/Large_Obj/Three_slim", 0, 0, 0.5f, Equip_type.Head, enemy_type.normali)]
        public void Each_kind_hurts_the_player_its_own_way(string path, float x, float y, float z, Equip_type part, enemy_type kind)
        {
            using var play = Play.Run();
            // Records every take_hurt event as its (part, kind) pair. Only the first is compared,
            // since later contacts may add more entries.
            var hits = new List<(Equip_type, enemy_type)>();
            SigleManger<EventManager>.instatnce.AddEvent<Equip_type, enemy_type>("take_hurt", (p, k) => hits.Add((p, k)));
            play.Do("wait 1.2");
            // Skeleton and bird start 12 units ahead and the rest at most 1.2; the 2.5 second wait
            // gives the farther ones time to hit.
            var go = Play.Spawn(path, new Vector3(x, y, z));
            // Plain obstacles may have no obstacle_enemy, hence TryGetComponent; where one exists,
            // its armour is zeroed.
            if (go.TryGetComponent<obstacle_enemy>(out var e)) e.Armor_Lv = e.Armor_Value = 0;
            play.Do("wait 2.5");
            Assert.Equal((part, kind), hits.First());
        }

        // The blast, the creeper's end and the arrow drop are events of the clips their Animators play.
        [Fact]
        public void A_creeper_lit_near_the_player_blasts_and_is_gone_and_killed_skeletons_drop_arrows()
        {
            using var play = Play.Run();
            play.Do("wait 1.2");
            // At 6 units the creeper is not lit. Moved to 1.5, it lights within 0.1 seconds but is
            // still active and the player still has all 3 health, because the blast comes later
            // from the clip.
            var creeper = Enemy<enemy_Creeper>("Creeper", new Vector3(0, 0, 6));
            play.Do("wait 0.1");
            Assert.False(creeper.Isboom);
            creeper.transform.position = new Vector3(0, 0, 1.5f);
            play.Do("wait 0.1");
            Assert.True(creeper.Isboom && creeper.gameObject.activeSelf);
            Assert.Equal(3, Player_manager.Instance.health.Cur_health);
            // One second on, the blast has cost one health, counted toward its achievement and
            // removed the creeper.
            play.Do("wait 1");
            Assert.Equal(2, Player_manager.Instance.health.Cur_health);
            Assert.True(Achievement_manager.Instance.acm_data_dict[Achievement_Name.向我开炮].need_Count < 5);
            Assert.False(creeper.gameObject.activeSelf);

            var ground = GameObject.Find("Prefab/Ground_block/Init_block").transform;
            // Twenty skeletons share one spot 2 units ahead on the starting ground block. An
            // Attack_CD of 100 keeps them from attacking, so one swipe up must kill them all.
            // Drops vary per kill, so only a range of added arrows is checked.
            var skeletons = Enumerable.Range(0, 20).Select(i => Enemy<enemy_skeleton>("Skeleton", new Vector3(0, 0, 2))).ToList();
            foreach (var s in skeletons) { s.transform.parent = ground; s.Attack_CD = 100; }
            int arrows = Arrow_manager.Instance.Arrow_Count;
            play.Do("swipe up", "wait 0.5");
            Assert.All(skeletons, s => Assert.True(s.isdead));
            Assert.InRange(Arrow_manager.Instance.Arrow_Count - arrows, 3, 57);
        }

        // A dash's marker goes back to the pool when the dash ends; a later death leaves it to whoever took it.
        [Fact]
        public void A_dark_man_dashes_by_a_cell_and_its_death_leaves_the_marker_another_took_alone()
        {
            using var play = Play.Run();
            play.Do("wait 1.2");
            // The spawner cell nearest in z supplies the lanes. A dark man parented to lane 0 has
            // ended its dash within 2.7 seconds and left no marker.
            var lanes = Object.FindObjectsOfType<Obstacle_cell_spwn>().OrderBy(c => c.transform.position.z).First().obstacle_point_list;
            var first = Enemy<enemy_darkman>("DarkMan", lanes[0].position);
            first.transform.parent = lanes[0];
            play.Do("wait 2.7");
            Assert.Empty(Object.FindObjectsOfType<End_Pint_VXF>());
            Enemy<enemy_darkman>("DarkMan", lanes[1].position).transform.parent = lanes[1];
            play.Do("wait 0.1");
            // The hit of 9 kills the unarmoured first dark man while the second one's marker is
            // live.
            first.OnHurt(9);
            play.Do("wait 0.1");
            Assert.Single(Object.FindObjectsOfType<End_Pint_VXF>());
        }

        [Fact]
        public void Armour_absorbs_hits_up_to_its_level_and_a_stronger_hit_kills()
        {
            using var play = Play.Run();
            // Spawned 20 units ahead, away from the player. A hit of 2 on armour 3 stuns without
            // killing and lowers Armor_Value by the damage, from 3 to 1. After Impacing clears,
            // another hit of 2 drops Armor_Lv to 0, and then a hit of 1 kills.
            var zombie = Enemy<enem_zombie>("Zombie", new Vector3(0, 0, 20), 3);
            play.Do("wait 0.1");
            zombie.OnHurt(2);
            Assert.True(zombie.Impacing && !zombie.isdead);
            Assert.Equal(1, zombie.Armor_Value);
            play.Do("wait 1.1");
            Assert.False(zombie.Impacing);
            zombie.OnHurt(2);
            Assert.Equal(0, zombie.Armor_Lv);
            play.Do("wait 1.1");
            zombie.OnHurt(1);
            Assert.True(zombie.isdead);

            var strong = Enemy<enem_zombie>("Zombie", new Vector3(3, 0, 20), 3);
            play.Do("wait 0.1");
            // A single hit of 4, above level 3, kills outright.
            strong.OnHurt(4);
            Assert.True(strong.isdead);
        }

        [Fact]
        public void Enemies_wear_armour_by_biome()
        {
            using var play = Play.Run();
            // These spawns skip Enemy<T> and keep the armour each one rolls. Thirty zombies on the
            // starting ground show only levels 0 and 2; sixty after switching to Endarea show 0,
            // 2, 3, 4 and 5. The batches are large so that each level is likely to appear.
            var forest = Enumerable.Range(0, 30).Select(i => Play.Spawn("Prefab/Obstacle/enemy/Zombie", new Vector3(0, 0, 30 + i)).GetComponent<enem_zombie>()).ToList();
            Ground_Manager.Instance.Cur_Ground_typ = Ground_type.Endarea;
            var end = Enumerable.Range(0, 60).Select(i => Play.Spawn("Prefab/Obstacle/enemy/Zombie", new Vector3(3, 0, 30 + i)).GetComponent<enem_zombie>()).ToList();
            Assert.Equal(new[] { 0, 2 }, forest.Select(z => z.Armor_Lv).Distinct().OrderBy(l => l));
            Assert.Equal(new[] { 0, 2, 3, 4, 5 }, end.Select(z => z.Armor_Lv).Distinct().OrderBy(l => l));
            // Level 5 armour is Diamond and hangs from the zombie's Head_point.
            var worn = end.First(z => z.Armor_Lv == 5);
            Assert.Equal("Prefab/Aromr/Diamond", worn.Cur_Aromr.name);
            Assert.Same(worn.Head_point, worn.Cur_Aromr.transform.parent);
        }

        [Fact]
        public void A_knockback_lands_on_ground_or_kills_and_a_knocked_creeper_blasts_other_enemies()
        {
            using var play = Play.Run();
            var zombie = Enemy<enem_zombie>("Zombie", new Vector3(0, 0, 10), 2);
            var creeper = Enemy<enemy_Creeper>("Creeper", new Vector3(20, 0, 10), 2);
            var near = Enemy<enem_zombie>("Zombie", new Vector3(21, 0, 28), 2);
            play.Do("wait 0.1");
            // Hits of 1 against armour 2 knock back instead of killing. The zombie lands alive
            // under an object named ground. The creeper, starting 18 units behind near along z,
            // blasts and kills near despite its armour 2.
            zombie.OnHurt(1);
            creeper.OnHurt(1);
            play.Do("wait 1.1");
            Assert.False(zombie.isdead);
            Assert.Equal("ground", zombie.transform.parent.name);
            Assert.False(creeper.gameObject.activeSelf);
            Assert.True(near.isdead);
        }
    }
}
