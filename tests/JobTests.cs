/*
 * Xunit tests drive the example through Program.Run and assert on what it prints, with Console
 * output captured in a StringWriter. The constructor puts each test back at the menu with time
 * scale 1 and a best score of 0; engine state is static, so this reset is what separates tests.
 * Run clears the writer first, so its return holds only the output of its own commands, and
 * FillToLine builds on it to play a game until it ends.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job as the start runs it.
public class JobTests
{
    readonly StringWriter output = new();

    public JobTests()
    {
        Console.SetOut(output);
        // The last test's scene runs until the menu loads.
        Program.Start();
        // An ended game leaves time scale 0; frames still run then, so the menu loads, but without
        // this reset the new game's time would not advance.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("menuScore", 0);
    }

    string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        Array.ForEach(lines, Program.Run);
        return output.ToString();
    }

    static Ball Held() => Player.instance.numBall.GetComponent<Ball>();

    // Alternate numbers stack up in one place.
    int FillToLine()
    {
        Run("click Menu.Begin");
        int drops = 0;
        // Stops once the game ends (time scale 0) or after 12 drops; the count includes the drop
        // that ended it.
        for (; Time.timeScale > 0 && drops < 12; drops++)
        {
            Held().num = drops % 2 + 1;
            Run("drop 0", "wait 1.2");
        }
        return drops;
    }

    [Fact]
    public void MenuShowsTheBestScoreAndBeginsTheGame()
    {
        PlayerPrefs.SetInt("menuScore", 7);
        Assert.StartsWith("best score: 7", Run("wait 0.02"));
        // The held ball spawns at the player's position (0, 4) with a number from 1 to 5.
        Assert.Matches(@"^score: 0\nballs: [1-5] at \(0.00, 4.00\) held\n", Run("click Menu.Begin"));
    }

    [Fact]
    public void HeldBallFollowsTheMouseBetweenTheWallsThenFalls()
    {
        Run("click Menu.Begin");
        var ball = Held();
        Run("drop 9", "drop -2");
        Assert.InRange(ball.transform.position.x, 1.7f, 2f);
        Assert.DoesNotContain("held", Run("wait 0.9"));
        var next = Run("wait 0.2", "drop -1", "wait 1");
        Assert.Contains("at (-1.00, 4.00)", next);
        Assert.Contains("sound: landing", next);
        Assert.True(ball.isPlayer && ball.transform.position.y < -2.8f);
    }

    [Fact]
    public void EqualBallsMergeButTheHeldOneNever()
    {
        Run("click Menu.Begin");
        Held().num = 5;
        Run("drop 0", "wait 1.1");
        Held().num = 5;
        Assert.Matches(@"sound: merge\n(.*\n)*score: 6\nballs: \d at \(0.00, 4.00\) held, 6 at", Run("drop 0", "wait 1.5"));
        var merged = Array.Find(UnityEngine.Object.FindObjectsOfType<Ball>(), b => b.num == 6);
        // Older than the merged ball, then the newest once the next comes.
        for (int i = 0; i < 2; i++)
        {
            Held().num = 6;
            merged.transform.position = new Vector3(0.9f, 4, 0);
            Assert.DoesNotContain("merge", Run("wait 0.1"));
            // The touch marks both landed, so their fall would end the game.
            Held().isPlayer = merged.isPlayer = false;
            Run("drop 2", "wait 1.1");
        }
    }

    [Fact]
    public void LandedBallAtTheDeadLineEndsTheGame()
    {
        Assert.True(FillToLine() > 5);
        // The writer still holds the last command's output from FillToLine.
        Assert.EndsWith("end screen shows\ntime scale 0\n", output.ToString());
    }

    [Fact]
    public void NewGameStartsFromZero()
    {
        FillToLine();
        Assert.Matches(@"^score: 0\nballs: \d at \(0.00, 4.00\) held\n.*\ntime scale 1\n$", Run("click GameManager.resume"));
    }

    [Fact]
    public void MenuShowsTheBestScoreReached()
    {
        Run("click Menu.Begin");
        var first = Held().num;
        Run("drop 0", "wait 1.1");
        Assert.StartsWith("best score: " + Math.Max(first, Held().num), Run("click GameManager.reMenu"));
    }

    [Fact]
    public void EndStopsTime()
    {
        Run("click Menu.Begin", "click End.end");
        // With time scale 0 the frame skips physics, so the dropped ball stays at the spawn point.
        Assert.Matches(@"balls: \d at \(0.00, 4.00\)\n", Run("drop 0", "wait 2"));
    }
}
