/*
 * Plays the game scene through the World and Host helpers and checks the flock's rules: a capture
 * radius that grows with flock size, hunters eating player fish, separation, steering, camera and
 * background motion, and timed effects. Each test calls World.Start for a fresh scene, then acts
 * on objects or sends Host commands and advances time with World.Run before asserting.
 */
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    [Fact]
    public void FlockCapturesFreeFishLosesFishToHuntersAndEndsOnceWhenEmpty()
    {
        World.Start();
        Counter<KillBoidEvent> kills = new Counter<KillBoidEvent>();
        Counter<GameOverEvent> gameOvers = new Counter<GameOverEvent>();
        // A fish 5 units away is inside the capture radius of the starting flock, so one update
        // adds it and 12 fish become 13.
        BoidFlocking fish = World.FreeFishAt(5);
        World.Run(0);
        Assert.Same(World.Player, fish.controller);
        Assert.Equal(13, World.Player.m_boids.Count);

        // A boid whose controller has a target is set onto the first player fish, so the next
        // update must be a kill: one event, 12 fish left, blood, and the hunter's eat animation
        // and sounds.
        BoidFlocking hunter = BoidFlocking.AllBoids.Find(b => b.controller != null && b.controller.m_target != null);
        hunter.m_transform.position = World.Player.m_boids[0].m_transform.position;
        World.Run(0);
        Assert.Equal(1, kills.m_count);
        Assert.Equal(12, World.Player.m_boids.Count);
        Assert.Equal("Blood", Object.FindObjectOfType<BloodAnimation>().m_animator.m_state);
        Assert.Equal("Eat", hunter.GetComponent<Animator>().m_state);
        Assert.True(hunter.GetComponent<Animator>().m_bools["hasTarget"]);
        BoidAnimation animation = hunter.GetComponent<BoidAnimation>();
        Assert.True(animation.m_audioSource.isPlaying && animation.m_audioSource.clip.name == "Eat");
        Assert.True(animation.m_audioSourceAmb.loop && animation.m_audioSourceAmb.clip.name == "HunterAmbient");
        Assert.NotEqual((Vector2)Camera.main.transform.position, (Vector2)World.FlockCenter);

        // Game over must be published once even over a further second of updates, and the hunter's
        // target is cleared.
        World.EndGame();
        World.Run(1);
        Assert.Equal(1, gameOvers.m_count);
        Assert.True(GameController.IsGameOver);
        Assert.Null(hunter.controller.m_target);
    }

    [Fact]
    public void CaptureRadiusGrowsWithTheFlockFromTenToFifteen()
    {
        World.Start();
        // 12 fish less 8 leaves 4, whose radius is 10: the fish at 10.5 stays free and the one at
        // 9.5 joins, giving 5.
        for (int i = 0; i < 8; i++)
        {
            World.Player.m_boids[0].DestroyBoid();
        }
        World.Run(0);
        BoidFlocking far = World.FreeFishAt(10.5f);
        World.Run(0);
        Assert.False(far.controller.m_isPlayer);
        World.FreeFishAt(9.5f);
        World.Run(0);
        Assert.Equal(5, World.Player.m_boids.Count);

        // Adding 25 makes 30, whose radius is 15, so 15.5 misses, 14.5 joins and the flock reaches
        // 31.
        World.Player.Generate(25, GameController.Skin);
        World.Run(0);
        far = World.FreeFishAt(15.5f);
        World.Run(0);
        Assert.False(far.controller.m_isPlayer);
        World.FreeFishAt(14.5f);
        World.Run(0);
        Assert.Equal(31, World.Player.m_boids.Count);
    }

    [Fact]
    public void SeparationAveragesTheOffsetsOfCloseNeighbours()
    {
        World.Start();
        BoidController player = World.Player;
        // Fish 100 apart are out of range except boids 1 and 2 at x 1 and 3, within 4 of boid 0 at
        // x 0; their offsets -1 and -3 average to -2.
        player.threasholdSeparation = 4f;
        for (int i = 0; i < player.m_boids.Count; i++)
        {
            player.m_boids[i].m_transform.position = new Vector3(100 * i, 0);
        }
        player.m_boids[1].m_transform.position = new Vector3(1, 0);
        player.m_boids[2].m_transform.position = new Vector3(3, 0);
        World.Run(0);
        Assert.Equal(-2f, player.m_boids[0]._separation.x, 3);
    }

    [Fact]
    public void SteeringTurnsWhileHeldHandsOverAndHidesAtGameOver()
    {
        World.Start();
        // Holding right for 0.1 s turns to 345 degrees. Pressing left as well turns back 15 to
        // 360, so the last button pressed steers, and releasing it hands steering back to right.
        Host.Command("right");
        World.Run(0.1f);
        Assert.Equal(345f, LeftRightMove._currentAngle, 1);
        Host.Command("left");
        World.Run(0.1f);
        Assert.Equal(0f, LeftRightMove._currentAngle % 360, 1);
        Host.Command("release left");
        World.Run(0.1f);
        Assert.Equal(345f, LeftRightMove._currentAngle, 1);
        Host.Command("release right");
        World.Run(0.1f);
        Assert.Equal(345f, LeftRightMove._currentAngle, 1);
        World.Run(2);
        Vector2 heading = World.Player.flockVelocity;
        Assert.True(heading.x > 0 && heading.y < 0);

        LeftRightMove move = Object.FindObjectOfType<LeftRightMove>();
        World.EndGame();
        Assert.False(move.m_leftButton.gameObject.activeSelf || move.m_rightButton.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsBackgroundMovesAndEffectsExpire()
    {
        World.Start();
        World.RemoveHunters();
        GradientBackground background = Object.FindObjectOfType<GradientBackground>();
        Color top = background.m_material.m_colors["_TopColor"];
        // Over 10 s with no hunters, the flock passes x 50, the camera stays within 1 unit of its
        // centre at depth -10, and the top colour of the background changes.
        World.Run(10);
        Assert.NotEqual(top, background.m_material.m_colors["_TopColor"]);
        Assert.NotEqual(background.m_material.m_colors["_TopColor"], background.m_material.m_colors["_BottomColor"]);
        Assert.InRange(((Vector2)World.FlockCenter - (Vector2)Camera.main.transform.position).magnitude, 0f, 1f);
        Assert.True(World.FlockCenter.x > 50);
        Assert.Equal(-10f, Camera.main.transform.position.z);

        // A 1 s delay keeps the object alive at 0.9 s and destroys it by 1.1 s.
        DestroyAfterDelay effect = new GameObject("Effect").AddComponent<DestroyAfterDelay>();
        effect.m_delay = 1f;
        World.Run(0.9f);
        Assert.True(effect != null);
        World.Run(0.2f);
        Assert.True(effect == null);
    }
}
