/*
 * Drives the game through Program.Run with lists of commands, then checks the printed log,
 * PlayerPrefs and the static fields on Buttons. xUnit gives each test a new instance, and its
 * constructor points Console at that test's own writer and clears the saved progress, so levels
 * unlocked in one test stay locked in the next. Most assertions match ordered pieces of the output
 * with (?s) regexes, because every load, sound, ad request and "show" writes a line. Tests run one
 * at a time because Console and this state are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test types its commands into the start, which builds the game's own scenes, and reads what it prints.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output written before this point, or by another test, never reaches this writer.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Buttons.LevelLock = 0;
        Buttons.PlayedLevel = 0;
    }

    string Run(params string[] commands)
    {
        // The commands become one newline-separated script. The returned text includes the
        // LoadLevel lines printed while scenes are built.
        Program.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    /// <summary>
    /// Finishes the current level, then presses Next.
    /// </summary>
    static readonly string[] FinishLevelAndGoOn = { "hit Finish", "click Next Button" };

    [Fact]
    public void MenuOpensOnTheHighestUnlockedLevelAndBrowsesUpToIt()
    {
        string output = Run(new[] { "click Play" }.Concat(FinishLevelAndGoOn).Concat(FinishLevelAndGoOn)
            .Concat(new[] { "click Menu", "show LevelImage", "click Right", "click Left", "click Left", "click Left", "show LevelImage", "click Right", "click Right", "click Right", "show LevelImage" }).ToArray());
        Assert.Matches("(?s)sprite Level3.*sprite Level1.*sprite Level3", output);
    }

    [Fact]
    public void PlayLoadsTheSelectedLevelAndStoresItsNumberAndName()
    {
        Assert.Contains("Application.LoadLevel Level1", Run("click Play"));
        Assert.Equal(1, PlayerPrefs.GetInt("Count"));
        Assert.Equal("Level1", PlayerPrefs.GetString("LevelName"));
    }

    [Fact]
    public void PressedButtonTurnsBlueUntilReleasedAndClicksWhileSoundIsOn()
    {
        string output = Run("press Left", "show Left", "release Left", "show Left");
        Assert.Matches("(?s)AudioSource.Play Left.*Left: .*sprite Layer_Blue.*Left: .*sprite Layer_Orange", output);
    }

    [Fact]
    public void DragAimsTheArrowAndReleaseFlicksTheBallOppositeAtConstantSpeed()
    {
        // The zero-length drag is expected to leave the ball at rest. The second drag pulls (3,
        // -3), and the expected velocity points the opposite way: (-3, 3) normalized is about
        // (-0.707, 0.707), and times constatantSpeed 10 that gives (-7.07, 7.07).
        string output = Run("click Play", "drag 1 1 1 1", "show Ball", "wait 1", "show TimerText", "drag 0 0 3 -3", "show Arrow", "show Ball");
        Assert.Contains("velocity (0.00, 0.00)", output);
        Assert.Contains("text \n", output.Replace("\r", ""));
        Assert.Contains("rotation (0.00, 0.00, 45.00)", output);
        Assert.Contains("velocity (-7.07, 7.07)", output);
    }

    [Fact]
    public void TimerCountsMinutesAndSecondsFromTheLaunch()
    {
        // A wait of 75.5 s is 4832 frames of 1/64 s, which is shown as 1:15.50.
        Assert.Contains("text 1:15.50", Run("click Play", "wait 3", "drag 0 0 0 -1", "wait 75.5", "show TimerText"));
    }

    [Fact]
    public void HitsActOnTheWallsTheBallAndTheButtons()
    {
        string output = Run("click Play", "hit NextWall", "show NextWall", "hit NextWall", "show NextWall", "hit NextWall", "show NextWall",
            "hit RemoveWall", "show RedWall", "hit BallMusic", "hit Finish", "show Ball", "show Next Button", "click Restart", "hit Lost", "show Ball", "show Restart");
        // Split yields one more piece than there are matches, so this counts exactly five Ball
        // sound lines.
        Assert.Equal(5, output.Split("AudioSource.Play Ball").Length - 1);
        Assert.Matches("(?s)sprite PinkWall2.*sprite PinkWall3.*NextWall: destroyed.*RedWall: destroyed", output);
        Assert.Matches("(?s)AudioSource.Play Next Button.*Ball: destroyed.*Next Button: active", output);
        Assert.Matches("(?s)AudioSource.Play GameOverMusic.*Ball: destroyed.*Restart: active, position \\(0.00, -2.00, 0.00\\), rotation \\S+ \\S+ \\S+ scale \\(2.00, 2.00, 1.00\\)", output);
    }

    [Fact]
    public void LossesAcrossLevelsAskForAnAdAtSixAndAVideoAtTwelveThenStartAgain()
    {
        string[] loseAndRestart = { "hit Lost", "click Restart" };
        string output = Run(new[] { "click Play" }.Concat(loseAndRestart).Concat(FinishLevelAndGoOn)
            .Concat(Enumerable.Repeat(loseAndRestart, 14).SelectMany(c => c)).ToArray());
        Assert.Matches("(?s)ReclamCount0.*ReclamCount6\\s+VisitADHelper.ShowAD:.*ReclamCount12\\s+VisitADHelper.ShowADVideoRewarded:.*ReclamCount0", output);
        // ReclamCount must reach both 6 and 12 and then return to 0, while the plain ad request
        // appears exactly once.
        Assert.Single(output.Split('\n'), line => line.StartsWith("VisitADHelper.ShowAD:"));
    }

    [Fact]
    public void NextUnlocksOnlyFromTheFurthestLevelRestartReloadsAndMenuReturns()
    {
        string output = Run(new[] { "click Play" }.Concat(FinishLevelAndGoOn)
            .Concat(new[] { "click Restart", "click Menu", "click Left", "click Play" }).Concat(FinishLevelAndGoOn).Concat(FinishLevelAndGoOn)
            .Concat(new[] { "click Menu", "show LevelImage" }).ToArray());
        Assert.Matches("(?s)LoadLevel Level2.*LoadLevel Level2.*LoadLevel Menu.*LoadLevel Level1.*LoadLevel Level2.*LoadLevel Level3.*LoadLevel Menu.*sprite Level3", output);
        // LevelLock is static, so its value can be read directly after Run returns.
        Assert.Equal(2, Buttons.LevelLock);
    }

    [Fact]
    public void RotatingWallsTurnEveryFrame()
    {
        string output = Run("click Play", "wait 1", "show CircleRotationAngle", "show CircleRotationWall", "show RotationWallYelow");
        Assert.Contains("CircleRotationAngle: active, position (0.00, 0.00, 0.00), rotation (1.00, 0.00, 315.20)", output);
        Assert.Contains("CircleRotationWall: active, position (0.00, 0.00, 0.00), rotation (1.00, 0.00, 44.80)", output);
        Assert.Contains("RotationWallYelow: active, position (0.00, 0.00, 0.00), rotation (1.00, 0.00, 64.00)", output);
    }

    [Fact]
    public void EachSocialButtonOpensItsOwnLinkAndNoOtherNameOpensAny()
    {
        string output = Run("click FBorange", "click TwiterOrange", "click VKorange");
        // Three distinct pieces after the splits show that each social button printed a different
        // link.
        Assert.Equal(3, output.Split("Application.OpenURL").Distinct().Count() - 1);
        // This object is not in the scene. The test checks that sending it the click adds nothing,
        // by comparing the whole output before and after.
        GameObject other = new GameObject("Play");
        other.AddComponent<AdressUrl>();
        other.SendMessage("OnMouseUpAsButton");
        Assert.Equal(output, this.output.ToString());
    }

    [Fact]
    public void FinishedRunIsListedUnderItsLevelsBoard()
    {
        Assert.Contains("Leaderboard Level1: 2000", Run("click Play", "drag 0 0 0 -1", "wait 2", "hit Finish", "click Menu", "click Leaderboard"));
    }

    [Fact]
    public void DragUpwardTurnsTheArrowNoFurtherThanTheHorizontal()
    {
        Assert.Contains("Arrow: inactive, position (0.00, 0.00, 0.00), rotation (0.00, 0.00, 89.43)", Run("click Play", "drag 0 0 1 3", "show Arrow"));
    }

    [Fact]
    public void MovingWallGoesBackAndForthAlongOneAxis()
    {
        string output = Run("click Play", "wait 2", "show MoveWall", "wait 2", "show MoveWall", "wait 1", "show MoveWall");
        // At 2 s the wall is expected at the target (2, 1), at 4 s back at (-2, 1), and at 5 s
        // halfway, at (0, 1).
        Assert.Matches("(?s)position \\(2.00, 1.00, 0.00\\).*position \\(-2.00, 1.00, 0.00\\).*position \\(0.00, 1.00, 0.00\\)", output);
    }
}
