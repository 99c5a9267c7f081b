/*
 * Builds a level scene from code and plays the rider and its mount through it with simulated
 * input, checking positions, animator flags, distance and camera after counted frames. Each test
 * registers Field as the builder of scene 9, boots to the menu, then loads that scene. Press makes
 * a one-frame button tap. The second test moves the pair into set overlaps and checks where they
 * end up after a single frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RidingTests : Play
{
    /// <summary>
    /// Both properties search the loaded scene anew on each access, so they stay valid after a
    /// scene load.
    /// </summary>
    static Transform Rider => Object.FindObjectOfType<PController>().transform;
    static Transform Mount => Object.FindObjectOfType<PlayerPlatformerController>().transform;

    /// <summary>A floor with a wall at its right end, the pair apart in the air, and what watches them.</summary>
    static void Field()
    {
        // Both boxes are put on the Scenes.Ground layer.
        Scenes.Box("Ground", new Vector3(0, -0.5f), new Vector2(80, 1)).layer = Scenes.Ground;
        Scenes.Box("Wall", new Vector3(30, 2), new Vector2(1, 4)).layer = Scenes.Ground;
        (PController rider, PlayerPlatformerController mount) = Scenes.Pair(new Vector3(0, 3));
        // The pair is made at (0, 3), then the rider is moved 4 units left, so the two start apart
        // and the mount begins at x 0.
        rider.transform.position = new Vector3(-4, 3);
        // The ground check starts at the rider and is parented to it, so it follows the rider; the
        // first test reads its collider offset once GroundCheckOffsetter has run.
        GameObject check = Scenes.Box("GroundCheck", new Vector3(-4, 3), new Vector2(0.8f, 0.2f), true);
        check.transform.parent = rider.transform;
        check.AddComponent<GroundCheckOffsetter>();
        // The tests read these objects later: the Walking and Jumping flags, LevelManager.distance
        // and the camera's x.
        new GameObject("Animation").AddComponent<Animator>().gameObject.AddComponent<AnimationManager>();
        new GameObject("Distance").AddComponent<ScoreManager>();
        var follow = new GameObject("Camera").AddComponent<CameraController>();
        follow.player = rider.transform;
        follow.Ride = mount.transform;
    }

    /// <summary>
    /// Holds the button for exactly one frame, then releases it, so the jump fires once rather than
    /// being held.
    /// </summary>
    static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Frame();
        Input.SetButton(button, false);
    }

    [Fact]
    public void TheyFallWalkJumpAndRideTogether()
    {
        Host.AddScene(9, Field);
        Boot();
        SceneManager.LoadScene(9);
        var animator = Object.FindObjectOfType<Animator>();
        Host.Frame(60);
        // After 60 frames both have landed and rest at the same height.
        Assert.Equal(0.51f, Rider.position.y, 3);
        Assert.Equal(0.51f, Mount.position.y, 3);
        Assert.Equal(-0.44f, GameObject.Find("GroundCheck").GetComponent<BoxCollider2D>().offset.y);

        // Walking right, the rider stops 1.01 left of the mount, which stays at x 0 with Walking
        // still false.
        Input.SetAxis("Horizontal", 1);
        Host.Frame(11);
        Assert.Equal(-2.6f, Rider.position.x, 3);
        Host.Frame(29);
        Assert.Equal(-1.01f, Rider.position.x, 3);
        Assert.Equal(0, Mount.position.x);
        Assert.False(animator.GetBool("Walking"));

        // A jump from beside the mount lands the rider on top of it, 1.01 higher. The two then
        // travel on together past x 4 with Walking set.
        Press("Jump");
        float top = 0;
        for (int i = 0; i < 100; i++, Host.Frame()) top = System.Math.Max(top, Rider.position.y);
        Assert.True(top > 2.5f);
        Assert.Equal(1.01f, Rider.position.y - Mount.position.y, 2);
        Assert.True(Mount.position.x > 4 && System.Math.Abs(Rider.position.x - Mount.position.x) < 0.2f);
        Assert.True(animator.GetBool("Walking"));
        // Distance is the rider's x truncated to an int.
        Assert.Equal((int)Rider.position.x, LevelManager.distance);
        Assert.True(Object.FindObjectOfType<CameraController>().transform.position.x > 4);

        // With no input and the rider sent far from the mount, a jump press still raises the mount
        // above y 1, sets Jumping and clears Walking.
        Input.SetAxis("Horizontal", 0);
        Rider.position = new Vector3(-20, 0.51f);
        Host.Frame(2);
        Press("Jump");
        Host.Frame(10);
        Assert.True(Mount.position.y > 1);
        Assert.True(animator.GetBool("Jumping"));
        Assert.False(animator.GetBool("Walking"));
    }

    [Fact]
    public void CompensatorLiftsASunkRiderAndPushesAnOverlappingOneOrTheMountAside()
    {
        Host.AddScene(9, Field);
        Boot();
        SceneManager.LoadScene(9);
        Host.Frame(60);
        // A rider sunk 0.6 above and 0.2 beside the mount is lifted in one frame to exactly 1.01
        // above it and marked as riding.
        Rider.position = Mount.position + new Vector3(0.2f, 0.6f);
        Host.Frame();
        Assert.Equal(1.01f, Rider.position.y - Mount.position.y, 3);
        Assert.True(PhysicsObject.playerOnRide);

        // Level with the mount and 0.5 to its right, the rider is pushed out to 0.966 apart.
        Rider.position = Mount.position + new Vector3(0.5f, 0);
        Host.Frame();
        Assert.Equal(0.966f, Rider.position.x - Mount.position.x, 3);

        // Beside the wall, with the rider 0.4 right of the mount and moving right, one frame
        // leaves the mount exactly 1 left of the rider.
        Mount.position = new Vector3(28, 0.51f);
        Rider.position = new Vector3(28.4f, 0.51f);
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(-1, Mount.position.x - Rider.position.x, 3);
    }
}
