/*
 * Tests three small components on their own, without booting the game: swapping screen
 * orientation, choosing a loading screen, and Benchmark03 spawning text in both kinds.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

public class SmallJobsTests : Play
{
    [Fact]
    public void ReverseOrientationSwapsTheLandscapesOnly()
    {
        // Each call swaps LandscapeRight and LandscapeLeft; from Portrait it changes nothing.
        var orientation = new GameObject("Orientation").AddComponent<ScreenOrientationCustom>();
        orientation.ReverseOrientation();
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        orientation.ReverseOrientation();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Screen.orientation = ScreenOrientation.Portrait;
        orientation.ReverseOrientation();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    [Fact]
    public void OneOfTheLoadingScreensIsCreatedUnderTheCanvas()
    {
        var loader = new GameObject("Loader").AddComponent<LoadingScreenScript>();
        loader.canvas = new GameObject("Canvas").transform;
        loader.loadingScreens = new List<GameObject> { new GameObject("Tip"), new GameObject("Art"), new GameObject("Logo") };
        loader.LoadingScreenLoader();
        // Skip(1) drops the canvas's own transform, which GetComponentsInChildren includes, so
        // this leaves only the created screen.
        Transform[] shown = loader.canvas.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Assert.Single(shown);
        Assert.Contains(shown[0].name, new[] { "Tip", "Art", "Logo" });
    }

    [Fact]
    public void BenchmarkSpawnsYellowAtSignsInEitherTextKind()
    {
        var tmp = new GameObject("Benchmark").AddComponent<Benchmark03>();
        // The default spawn type makes TextMeshPro objects; SpawnType 1 with a font makes legacy
        // TextMesh objects. One frame runs both components.
        tmp.NumberOfNPC = 3;
        var font = new Font { material = new Material() };
        var legacy = new GameObject("Legacy").AddComponent<Benchmark03>();
        legacy.SpawnType = 1;
        legacy.NumberOfNPC = 2;
        legacy.TheFont = font;
        Host.Frame();
        TextMeshPro[] pro = Object.FindObjectsOfType<TextMeshPro>();
        Assert.Equal(3, pro.Length);
        // Each is an "@" at size 96, centred, with green 1 and blue 0; legacy ones also use the
        // given font and its material, with red 1.
        Assert.All(pro, t => Assert.Equal(("@", 96f, TextAlignmentOptions.Center, 1f, 0f), (t.text, t.fontSize, t.alignment, t.color.g, t.color.b)));
        TextMesh[] mesh = Object.FindObjectsOfType<TextMesh>();
        Assert.Equal(2, mesh.Length);
        Assert.All(mesh, t => Assert.Equal(("@", 96, font, font.material, 1f), (t.text, t.fontSize, t.font, t.GetComponent<Renderer>().sharedMaterial, t.color.r)));
    }
}
