/*
 * Plays scripted input lines through the player and checks both its per-frame output and the scene
 * it leaves: cube colours, camera turning and zoom, click readouts and quitting. The tests read
 * static state such as the scene list, Camera.main and Time.deltaTime after Play returns. They
 * therefore depend on xUnit running one class's tests one after another.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays its input lines, one a frame, through the player and reads its output lines.
public class PlayerTests {
    /// <summary>
    /// With no lines the reader is empty, so only the Starts run, and the result is a single empty
    /// string.
    /// </summary>
    private static string[] Play(params string[] lines) {
        var output = new StringWriter();
        Player.Run(new StringReader(string.Join("\n", lines)), output);
        return output.ToString().TrimEnd('\n').Split('\n');
    }

    private static string[] Repeat(string line, int frames) => Enumerable.Repeat(line, frames).ToArray();

    [Fact]
    public void StartBuildsTheColouredLattice() {
        Play();
        var cubes = GameObject.sceneObjects.Where(o => o.GetComponent<Collider>() != null).ToList();
        Assert.Equal(729, cubes.Select(c => c.GetComponent<Renderer>().material).Distinct().Count());
        foreach (var cube in cubes) {
            var p = cube.transform.position;
            // Each coordinate from -4 to 4 maps to a channel from 0 to 1, so the cube at (0, 0,
            // -4) is coloured (0.5, 0.5, 0).
            Assert.Equal(new Color((p.x + 4)/8, (p.y + 4)/8, (p.z + 4)/8), cube.GetComponent<Renderer>().material.color);
            Assert.Equal(0.2f, cube.transform.localScale.x);
            Assert.False(cube.GetComponent<Rigidbody>().useGravity);
        }
    }

    [Fact]
    public void KeysTurnTheCameraRoundTheOrigin() {
        // 135 frames of 1/60 s, or 2.25 s, are expected to turn the offset (0, 0, -12) by 45
        // degrees both ways. The length stays 12, since 6² + 8.49² + 6² ≈ 144.
        Assert.Equal("(-6.00, -8.49, -6.00) ", Play(Repeat("dw", 135)).Last());
        Assert.Equal(0.707, Camera.main.transform.forward.y, 3);
        Time.deltaTime = 1/30f;
        var halfRate = Play(Repeat("d", 45)).Last();
        Time.deltaTime = 1/60f;
        Assert.Equal(Play(Repeat("d", 90)).Last(), halfRate);
    }

    [Fact]
    public void ZoomStopsAtATenth() {
        var output = Play(Repeat("i", 200).Concat(Repeat("k", 12)).ToArray());
        Assert.Equal("(0.00, 0.00, -0.10) ", output[199]);
        Assert.Equal("(0.00, 0.00, -1.10) ", output[211]);
    }

    [Fact]
    public void ClickShowsTheColourOfTheCubeInViewAndOfNoneElsewhere() {
        var output = Play("click 400 300", "click 0 0");
        // The centre ray from (0, 0, -12) first enters the cube at (0, 0, -4). Its 0.5 becomes 128
        // because Math.Round(127.5) rounds to the even 128.
        Assert.Equal("(0.00, 0.00, -12.00) RGB(0-1):0.5,0.5,0 Hex:808000 RGB(0-255):128,128,0", output[0]);
        Assert.Equal(output[0], output[1]);
        Assert.Equal(new Color(0.5f, 0.5f, 0), Camera.main.backgroundColor);
        output = Play(Repeat("d", 135).Append("click 400 300").ToArray());
        Assert.Equal("(-8.49, 0.00, -8.49) RGB(0-1):0,0.5,0 Hex:008000 RGB(0-255):0,128,0", output.Last());
    }

    [Fact]
    public void EscapeEndsTheRun() {
        Assert.Single(Play("escape", "d"));
    }
}
