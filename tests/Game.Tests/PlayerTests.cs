/*
 * Drives the player through a run with simulated input, namely lane changes, jump, slide, shooting
 * and a fall. Each step is checked by position, collider height and the objects it spawns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void Swipes_change_lane_jump_and_slide_taps_shoot_with_a_bow_and_a_gap_ends_the_run()
        {
            using var play = Play.Run();
            var player = Player_manager.Instance.player;
            var capsule = player.GetComponent<CapsuleCollider>();
            // A left swipe after 1.2 s is expected to put the player at x -3 and to play the left
            // attack effect one unit above the player.
            play.Do("wait 1.2", "swipe left", "wait 0.5");
            Assert.Equal(-3f, player.transform.position.x, 1);
            var effect = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == attack_VXF.Left_attack);
            Assert.True(effect.isPlaying);
            Assert.Equal(player.transform.position.y + 1, effect.transform.position.y, 1);

            play.Do("swipe up", "wait 0.2");
            Assert.True(player.IsJump && player.transform.position.y > 1);
            // Sliding halves the capsule height to 1, and the height is expected back at 2 after
            // 1.2 s.
            play.Do("wait 1", "swipe down");
            Assert.Equal(1f, capsule.height);
            play.Do("wait 1.2");
            Assert.Equal(2f, capsule.height);

            // A touch without a bow spawns no arrow, while with a bow and two arrows it spawns
            // exactly one arrow moving forward, with a tail, and spends one arrow.
            play.Do("touch", "wait 0.1");
            Assert.Empty(Object.FindObjectsOfType<Arrow_logic>());
            Arrow_manager.Instance.Have_Bow = true;
            Arrow_manager.Instance.Arrow_Count = 2;
            play.Do("touch", "wait 0.2");
            var arrow = Object.FindObjectsOfType<Arrow_logic>().Single();
            Assert.True(arrow.transform.position.z > 0.6f);
            Assert.Equal(1, Arrow_manager.Instance.Arrow_Count);
            Assert.NotEmpty(Object.FindObjectsOfType<Arrow_Tail>());

            // Removing the starting ground block leaves a gap, so within 0.2 s the player is
            // expected to be falling and dead, with the over panel shown after 3 s.
            Object.Destroy(GameObject.Find("Prefab/Ground_block/Init_block"));
            play.Do("wait 0.2");
            Assert.True(player.IsFull && Player_manager.Instance.Is_dead);
            play.Do("wait 3");
            Assert.NotNull(GameObject.Find("UI/Over_Panel"));
        }

        [Fact]
        public void Lane_ends_keep_the_player_on_the_road()
        {
            using var play = Play.Run();
            var player = Player_manager.Instance.player;
            // Three swipes each way still end at x 3 and x -3, so lane changes stop at the outer
            // lanes.
            play.Do("swipe right", "swipe right", "swipe right", "wait 0.5");
            Assert.Equal(3f, player.transform.position.x, 1);
            play.Do("swipe left", "swipe left", "swipe left", "wait 0.5");
            Assert.Equal(-3f, player.transform.position.x, 1);
        }
    }
}
