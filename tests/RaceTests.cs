/*
 * These tests play moves through Race.Move and check the lines of the screen it returns. The score
 * board is started once for the class, and each test clears the static finish flag and stored
 * preferences before reloading the race, because that state outlives a test. A single test runs
 * several moves in order, and each one depends on the frames that came before it.
 */
using UnityEngine;
using Xunit;

public class RaceTests {
    static RaceTests() => ScoreBoard.Start(Race.url);
    public RaceTests() { Timer.isFinished = false; PlayerPrefs.prefs.Clear(); Race.Load(); }
    static Timer Clock => (Timer)GameObject.Find("Finish").GetComponent("Timer");
    /// <summary>
    /// The screen joins its lines with "\n", so splitting it lets Contains match one whole line.
    /// </summary>
    static string[] Play(string move) => Race.Move(move).Split('\n');

    [Fact]
    public void CountdownThenClockStarts() {
        // "0.5" runs 25 frames of 0.02 seconds with no key held.
        Assert.Contains("3", Play("0.5"));
        Assert.Contains("GO!", Play("3"));
        Assert.DoesNotContain("GO!", Play("1"));
        Assert.True(Clock.pastTime is > 0 and < 1);
    }

    [Fact]
    public void EscapePausesAndReturnResumes() {
        Play("4.5");
        Assert.Contains("[RETURN]", Play("0.1 escape"));
        var paused = Clock.pastTime;
        Assert.Contains("speed: 0", Play("1 up"));
        Assert.True(Clock.pastTime == paused && AudioListener.pause);
        Play("click RETURN");
        Play("1");
        Assert.True(Clock.pastTime > paused && !AudioListener.pause);
    }

    [Theory]
    [InlineData("TO MENU", "Menu")]
    [InlineData("PLAY AGAIN", "Race")]
    public void MenuButtonLoadsLevel(string button, string level) {
        Play("0.1 escape");
        // The level line is always the last line of the screen, so EndsWith checks it against the
        // whole screen.
        Assert.EndsWith("level: " + level, Race.Move("click " + button));
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
    }

    [Fact]
    public void DrivingStartsAtGo() {
        Assert.Contains("speed: 0", Play("3.9 up"));
        Assert.DoesNotContain("speed: 0", Play("1 up"));
        Assert.Contains("speed: 0", Play("2 down"));
    }

    [Fact]
    public void WrongWaySign() {
        const string sign = "GuiText Wrong way";
        Assert.DoesNotContain(sign, Play("6.1 up"));
        Assert.Contains(sign, Play("enter Reverse"));
        Assert.DoesNotContain(sign, Play("1 down"));
        Assert.Contains(sign, Play("1 up"));
        Assert.DoesNotContain(sign, Play("exit Reverse"));
    }

    [Fact]
    public void FinishPostsScore() {
        Play("enter Checkpoint");
        Play("enter Finish");
        // Console output is global, so capturing it also catches the line that the score board's
        // listener prints from its own thread.
        var board = new StringWriter();
        Console.SetOut(board);
        // SendScore's post blocks inside this move's frames, so the board has printed by the time
        // Move returns.
        var screen = Race.Move("0.1");
        Assert.Contains("score board: Player " + Clock.TimeObj.name, board.ToString());
        Assert.Contains("[TO MENU]\n[PLAY AGAIN]", screen);
        Assert.DoesNotContain("You completed", screen);
    }

    [Fact]
    public void FinishNeedsCheckpoint() {
        Play("4.1");
        Play("enter Finish");
        Assert.False(Timer.isFinished);
        Assert.Contains("arrow faces: Finish", Play("enter Checkpoint"));
        var time = Clock.pastTime;
        // The interpolation formats the float with its default ToString, matching the text that
        // the screen shows.
        Assert.Contains($"You completed the race in {time} seconds!", Play("enter Finish"));
        Play("1");
        Assert.True(Clock.pastTime == time);
        Play("click PLAY AGAIN");
        Assert.Contains("Previous Time Time: " + time, Play("5"));
        Play("enter Checkpoint");
        Play("enter Finish");
        Assert.Equal("" + time, Clock.TimeObj.name);
    }
}
