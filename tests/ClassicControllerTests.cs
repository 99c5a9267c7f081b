/*
 * Tests the game's classic character controller in a built scene, number 9, that is registered
 * with Host and then loaded. Each test steps whole frames, feeds axes and buttons through Input,
 * and asserts on transform positions and on static flags of CharacterController and Conditions.
 * Those flags are static, so they carry over between calls, and the second test sets the flag it
 * checks to a known value before probing. Assert.Equal on two Vector3 values compares their fields
 * exactly, so the positions asserted must land on those floats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ClassicControllerTests : Play
{
    /// <summary>A floor with a low kerb on it, the classic body in the air with its four RayCaster probes and a
    /// CollisionCheck probe under it, and Conditions.</summary>
    static void Kerb()
    {
        // The ground's top is at y 0. The kerb spans x 4.5 to 5.5 and y 0 to 0.4.
        Scenes.Box("Ground", new Vector3(0, -0.5f), new Vector2(20, 1));
        Scenes.Box("Kerb", new Vector3(5, 0.2f), new Vector2(1, 0.4f));
        var body = new GameObject("Classic");
        body.transform.position = new Vector3(0, 2);
        var controller = body.AddComponent<CharacterController>();
        (controller.horizontalVelocity, controller.jumpForce, controller.gravity) = (new Vector3(3, 0), new Vector3(0, 10), new Vector3(0, 5));
        foreach (Vector2 direction in new[] { Vector2.right, Vector2.left, Vector2.up, new Vector2(0, -1) })
        {
            var probes = body.AddComponent<RayCaster>();
            (probes.direction, probes.quantity, probes.bodySize, probes.rayLength, probes.horBuffer) = (direction, 3, 1, 0.35f, 0.6f);
        }
        // The Bottom probe sits 0.5 below the body and looks 0.15 down. Its mask 1 covers layer 0
        // only.
        var bottom = new GameObject("Bottom").AddComponent<CollisionCheck>();
        bottom.transform.SetParent(body.transform);
        bottom.transform.localPosition = new Vector3(0, -0.5f);
        (bottom.rayDirection, bottom.rayDistance, bottom.layermask) = (new Vector2(0, -1), 0.15f, 1);
        new GameObject("Conditions").AddComponent<Conditions>();
    }

    [Fact]
    public void ItFallsToTheGroundWalksUntilTheKerbHoldsItAndJumps()
    {
        Host.AddScene(9, Kerb);
        SceneManager.LoadScene(9);
        Transform body = GameObject.Find("Classic").transform;
        Host.Frame(30);
        // With the body at 0.61, the Bottom probe is at 0.11, within its 0.15 ray of the ground's
        // top at 0.
        Assert.Equal(new Vector3(0, 0.61f), body.position);
        Input.SetAxis("Horizontal", 1);
        Host.Frame(10);
        // Ten frames of the default 0.02 s step at a horizontal velocity of 3 give 0.6.
        Assert.Equal(0.6f, body.position.x, 3);
        Host.Frame(100);
        // 3.9 lies 0.6 left of the kerb's face at x 4.5.
        Assert.Equal(new Vector3(3.9f, 0.61f), body.position);
        Assert.True(CharacterController.rightCollision && CharacterController.bottomCollision);
        Input.SetAxis("Horizontal", -1);
        Host.Frame();
        // One frame back at velocity 3 and step 0.02 moves 0.06, from 3.9 to 3.84.
        Assert.Equal(3.84f, body.position.x, 3);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Jump", true);
        Host.Frame(5);
        Assert.True(body.position.y > 0.9f);
        Host.Frame(100);
        Input.SetButton("Jump", false);
        // The button must be released before it is pressed again, because a held button is down
        // only in the frame after its press.
        Host.Frame();
        Input.SetButton("Jump", true);
        Host.Frame(150);
        Assert.Equal(0.61f, body.position.y, 3);
    }

    [Fact]
    public void CollisionCheckTurnsARayHitIntoFlags()
    {
        Host.AddScene(9, Kerb);
        SceneManager.LoadScene(9);
        Host.Frame();
        // The Player box spans x 2.8 to 3.8 and is on layer 9, outside mask 1. The probe starts
        // inside it.
        Scenes.Box("Player", new Vector3(3.3f, 0.2f), Vector2.one).layer = 9;
        Scenes.Box("MovingPlatform", new Vector3(-5, 0), Vector2.one);
        var probe = new GameObject("Probe").AddComponent<CollisionCheck>();
        probe.transform.position = new Vector3(3.5f, 0.2f);
        (probe.rayDirection, probe.rayDistance, probe.layermask) = (Vector2.right, 2, 1);
        CharacterController.rightCollision = false;
        // Looking right, the kerb's face is 1.0 away, within the ray's 2.
        probe.CollisionChecker();
        probe.SurfaceChecker();
        Assert.True(CharacterController.rightCollision);

        (probe.rayDirection, probe.rayDistance) = (Vector2.up, 2);
        CharacterController.topCollision = false;
        probe.CollisionChecker();
        probe.SurfaceChecker();
        // Nothing lies above (3.5, 0.2) within 2.
        Assert.False(CharacterController.topCollision);

        probe.transform.position = new Vector3(0, 0.5f);
        (probe.rayDirection, CharacterController.isJumping) = (new Vector2(0, -1), true);
        probe.CollisionChecker();
        probe.SurfaceChecker();
        // Looking down from (0, 0.5), the ground's top is 0.5 below.
        Assert.True(Conditions.bottomCenter && CharacterController.bottomCollision && !CharacterController.isJumping);

        // The platform's top is at 0.5, so a down ray from 0.6 meets it 0.1 below.
        probe.transform.position = new Vector3(-5, 0.6f);
        probe.CollisionChecker();
        probe.SurfaceChecker();
        probe.transform.position = new Vector3(-5, 3);
        probe.rayDirection = Vector2.right;
        probe.CollisionChecker();
        probe.SurfaceChecker();
        // A right ray from (-5, 3) hits nothing, yet the flag set by the earlier down hit stays
        // true.
        Assert.True(CharacterController.onMovingPlatform);
        probe.rayDirection = new Vector2(0, -1);
        probe.CollisionChecker();
        probe.SurfaceChecker();
        // From y 3, both the platform's top and the ground's top are beyond the 2 reach.
        Assert.False(CharacterController.onMovingPlatform);
        probe.transform.position = new Vector3(0, 5);
        Host.Frame();
        Assert.False(Conditions.bottomCenter);
    }
}
