/*
 * Drives the example through Game.Start and Game.Do as typed commands would, and checks the
 * returned status line and the JetSkiControls fields after each step. Every test shares static
 * state: PlayerPrefs, the level, the ring count, the ad manager, the time scale, Input and the
 * quit flag. The constructor therefore resets it before each test, and the assembly attribute
 * stops tests from running in parallel. Most tests open the race through Racing, then assert on
 * substrings of the last line printed.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the scenes and the commands of the example, then the rules they rest on.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one of them.
    /// </summary>
    public RaceTests()
    {
        PlayerPrefs.DeleteAll();
        MenuManager.CurrentLevel = 0;
        HurdleCont.Collected = 0;
        AdsManager.Instance = new AdsManager();
        Time.timeScale = 1;
        Input.acceleration = default;
        Engine.Quitted = false;
    }

    /// <summary>
    /// Starts the example with its arguments, then runs the commands; gives the last line printed.
    /// </summary>
    static string Play(string args, params string[] commands)
    {
        // Each space-separated word becomes one argument, as on a command line.
        Game.Start(args.Split(' '));
        return Then(commands);
    }

    static string Then(params string[] commands)
    {
        // With no commands, the result stays null.
        string status = null;
        foreach (string command in commands)
            status = Game.Do(command);
        return status;
    }

    /// <summary>
    /// Opens the race past the splash and the start lights.
    /// </summary>
    static JetSkiControls Racing(string args = "1")
    {
        // One second passes the splash. The four seconds cover the start lights, after which the
        // clock and controls respond.
        Play(args, "wait 1", "wait 4");
        return Game.Ski;
    }

    /// <summary>
    /// This is the raw Euler z angle, from 0 to 360, not passed through Angle.
    /// </summary>
    static float Needle => Game.Ski.speedoMeterNeedle.rotation.eulerAngles.z;

    [Fact]
    public void SplashOpensTheRaceAfterOneSecond()
    {
        // At 0.98 s the menu is still up, and 0.02 s more opens the race, so the switch falls at
        // one second.
        Assert.StartsWith("scene 0", Play("0", "wait 0.98"));
        Assert.StartsWith("scene 1", Then("wait 0.02"));
    }

    [Fact]
    public void RaceSetUpFollowsTheLevelAndTheSettings()
    {
        // Level 4 picks environment 4 and spawn group 4, with the first ring at that group's first
        // point and a 45-second clock. Skin 2 is chosen but locked, so skin0 shows until the lock
        // is cleared and the race restarts.
        string status = Play("4 SelectedTexture=2 JetSkiLock2=1 IsMusic=0.3 TiltCont=1", "wait 1", "wait 0.02");
        JetSkiControls ski = Game.Ski;
        Assert.Contains(Engine.Live, g => g.name == "Env4(Clone)");
        Assert.True(ski.InsPositions[4].gameObject.activeSelf);
        Assert.False(ski.InsPositions[3].gameObject.activeSelf);
        Assert.Equal(ski.InsPositions[4].GetChild(0).position, Game.RingOut().transform.position);
        Assert.Contains("banner down ads 0 | clock 45.00 rings 0", status);
        Assert.Contains("hint - panels 0 music 0.3 sound 1 skin skin0 buttons hidden", status);
        PlayerPrefs.SetInt("JetSkiLock2", 0);
        Assert.Contains("skin skin2", Then("click Restart", "wait 0.02"));
    }

    [Fact]
    public void TutorialHintsCloseOneATapAndHoldBackTheLights()
    {
        // At level 0, each tap closes one hint, and the lights wait until all of them are closed,
        // coming on one frame after the last tap.
        Assert.Contains("lights - hint 0", Play("0", "wait 1", "wait 2"));
        Assert.Contains("lights - hint 1", Then("tap"));
        Assert.Contains("lights - hint 2", Then("tap", "wait 1"));
        Assert.Contains("lights - hint -", Then("tap"));
        Assert.Contains("lights 0 hint -", Then("wait 0.02"));
    }

    [Fact]
    public void StartLightsComeOnOneASecondThenTheRaceStarts()
    {
        Assert.Contains("lights 0 hint", Play("1", "wait 1", "wait 0.5"));
        Assert.Contains("lights 0,1 hint", Then("wait 1"));
        Assert.Contains("lights 0,1,2 hint", Then("wait 1"));
        Assert.Contains("lights 0,1,2,3 hint", Then("wait 1"));
        // W held before the start gives no speed. In the next half second the clock counts down
        // 0.5 and the speed reaches 2.5, which means 5 a second.
        Assert.Contains("clock 35.00 rings 0 speed 0.0", Then("key W 0.5"));
        Assert.Contains("clock 34.50 rings 0 speed 2.5", Then("key W 0.5"));
        Assert.Contains("lights - hint", Then("wait 0.02"));
    }

    [Fact]
    public void KeysAndButtonsDriveSteerAndLean()
    {
        Racing();
        // These numbers give the rates: W adds 5 a second, D turns 15 degrees in 0.2 s, A turns
        // back the same, S takes 1 in 0.1 s, and a tenth of a second of TurnLeftDown gives heading
        // -7.5 and lean 8.0.
        Assert.Contains("speed 5.0 heading 0.0", Then("key W 1"));
        Assert.Contains("speed 5.0 heading 15.0", Then("key D 0.2"));
        Assert.Contains("speed 4.0 heading 0.0", Then("key A 0.2", "key S 0.1"));
        Assert.Contains("speed 9.0", Then("click SpeedDown", "wait 0.98", "click SpeedUp"));
        Assert.InRange(Needle, 60, 74);
        Assert.Contains("speed 8.0", Then("click DecelerateDown", "wait 0.08", "click DecelerateUp"));
        Assert.Contains("heading -7.5 lean 8.0", Then("click TurnLeftDown", "wait 0.08"));
    }

    [Fact]
    public void TiltModeSteersAndLeansByTheDevice()
    {
        Racing("1 TiltCont=1");
        // A tilt of 0.4 for half a second turns 15 degrees and leans -10. A tilt of -0.8 sets the
        // tilt field just above 20.
        Assert.Contains("heading 15.0 lean -10.0", Then("tilt 0.4", "wait 0.5"));
        Then("tilt -0.8", "wait 0.02");
        Assert.InRange(Game.Ski.tilt, 20.01f, 20.02f);
    }

    [Fact]
    public void ControlTransferSwitchesTheSteeringAndTheButtonsTogether()
    {
        Racing("1 TiltCont=1");
        // Each ControlTransfer flips the buttons, and the choice lasts through a Restart.
        Assert.Contains("buttons shown", Then("click Pause", "click ControlTransfer"));
        Assert.Contains("buttons hidden", Then("click ControlTransfer"));
        Assert.Contains("buttons hidden", Then("click Restart", "wait 0.02"));
        Assert.Contains("buttons shown", Then("click ControlTransfer", "click Restart", "wait 0.02"));
    }

    [Fact]
    public void BoundaryHitDropsTheSpeedToTwoAndSnapsTheNeedleBack()
    {
        Racing();
        Then("click SpeedDown", "wait 1", "click SpeedUp");
        Assert.True(Needle < 74);
        // A hit sets the speed to 2 and puts the heading, lean and needle back to rest.
        Assert.Contains("speed 2.0 heading 0.0 lean 0.0 needle 75.0", Then("hit"));
    }

    [Fact]
    public void RingsAreCountedInOrderAndTheLastWins()
    {
        JetSkiControls ski = Racing();
        // Each ring appears at the next InsPos point. The third ring wins level 1, so no ring is
        // left out.
        for (int ring = 0; ring < 3; ring++)
        {
            Assert.False(ski.MissionAccomplished);
            Assert.Equal(ski.InsPos[ring].position, Game.RingOut().transform.position);
            Assert.Contains($"rings {ring + 1} ", Then("ring"));
        }
        Assert.True(ski.MissionAccomplished);
        Assert.Null(Game.RingOut());
    }

    [Fact]
    public void ClockRunningOutFailsTheRace()
    {
        Racing("1 TotalPoints=100");
        // After one ring the clock runs out, which pauses time, raises the banner, asks for one
        // ad, adds points and shows panel 2.
        string status = Then("ring", "wait 36");
        Assert.Contains("points 420 timeScale 0 banner up ads 1 | clock 0.00 rings 1", status);
        Assert.Contains("panels 2 music 1 muted", status);
    }

    [Fact]
    public void WinAddsPointsAtOnceAndShowsThePanelTwoSecondsLater()
    {
        JetSkiControls ski = Racing();
        // Three rings win: the points arrive at once, but panel 3, the banner and the ad wait two
        // seconds, and the clock text stays frozen.
        string won = Then("ring", "ring", "ring");
        string clock = ski.Clock.text;
        Assert.Contains("points 360 timeScale 1 banner down ads 0", won);
        Assert.Contains("panels 0 ", Then("wait 1.96"));
        string shown = Then("wait 0.02");
        Assert.Contains("banner up ads 1", shown);
        Assert.Contains("panels 3 music 1 muted", shown);
        Assert.Equal(clock, ski.Clock.text);
    }

    [Fact]
    public void EscapeAndTheButtonsPauseAndResume()
    {
        Racing();
        // Escape pauses the game and the clock stays at 34.98 through the wait. A second Escape
        // resumes, and the panel closes one frame later.
        string paused = Then("key Escape 0.02", "wait 1");
        Assert.Contains("timeScale 0 banner up ads 1 | clock 34.98", paused);
        Assert.Contains("panels 1 music 1 muted", paused);
        Assert.Contains("timeScale 1 banner down ads 1 | clock 34.98", Then("key Escape 0.02"));
        Assert.Contains("panels 0 music 1 sound", Then("wait 0.02"));
        Assert.Contains("panels 1 music 1 muted", Then("click Pause"));
        Assert.Contains("panels 0 music 1 sound", Then("click Resume"));
    }

    [Fact]
    public void MainMenuGoesBackToTheMenuSceneAndTheSplashOpensTheRace()
    {
        JetSkiControls ski = Racing();
        // MainMenu keeps the level, and the old jet ski is left with panel 5 active.
        Assert.Equal("scene 0 level 1 points 0 timeScale 1 banner down ads 1", Then("click MainMenu"));
        Assert.True(ski.MenuPanel[5].activeSelf);
        Assert.StartsWith("scene 1 level 1", Then("wait 1"));
    }

    [Fact]
    public void RestartReloadsTheRaceAfresh()
    {
        JetSkiControls ski = Racing();
        // Restart builds a new jet ski, with a full clock, no rings and the ring back at the first
        // point.
        string status = Then("key W 1", "ring", "click Restart", "wait 0.02");
        Assert.NotSame(ski, Game.Ski);
        Assert.Contains("clock 35.00 rings 0 speed 0.0", status);
        Assert.Equal(Game.Ski.InsPos[0].position, Game.RingOut().transform.position);
    }

    [Fact]
    public void NextLevelOpensTheRaceAtTheFollowingLevel()
    {
        Racing();
        // NextLevel returns to the menu at level 1. One frame later the menu raises it to 2 and
        // clears NextMission.
        Assert.StartsWith("scene 0 level 1", Then("click NextLevel"));
        Assert.StartsWith("scene 0 level 2", Then("wait 0.02"));
        Assert.Contains("scene 1 level 2", Then("wait 1", "wait 0.02"));
        Assert.Equal(0, PlayerPrefs.GetInt("NextMission"));
    }

    [Fact]
    public void QuitYesQuitsAndQuitNoOnlyClicks()
    {
        Racing();
        AudioSource click = Game.Ski.ButtonClick.GetComponent<AudioSource>();
        Then("click QuitNo");
        // QuitNo plays one click and keeps the game running.
        Assert.Equal(1, click.shots);
        Assert.False(Engine.Quitted);
        Then("click QuitYes");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void SpeedStaysWithinItsLimitsAndTheBrakeStopsAtZero()
    {
        JetSkiControls ski = Racing();
        // Speed stops near 25 going forward and near -10 in reverse, and one second of brake
        // brings either back to 0.
        Then("key W 6");
        Assert.InRange(ski.speed, 25f, 25.11f);
        Then("click BrakeDown", "wait 1");
        Assert.Equal(0f, ski.speed);
        Then("click BrakeUp", "key S 3");
        Assert.InRange(ski.speed, -10.21f, -10f);
        Then("click BrakeDown", "wait 1");
        Assert.Equal(0f, ski.speed);
    }

    [Fact]
    public void LeanStaysWithinItsLimitsAndComesBackToZero()
    {
        Racing();
        // Lean stops at 32 either way and returns to 0 within a second of release.
        Assert.Contains("lean -32.0", Then("click TurnRightDown", "wait 1"));
        Assert.Contains("lean 0.0", Then("click TurnRightUp", "wait 1"));
        Assert.Contains("lean 32.0", Then("click TurnLeftDown", "wait 1"));
    }

    [Theory]
    [InlineData(0, 30)]
    [InlineData(1, 35)]
    [InlineData(2, 37)]
    [InlineData(3, 40)]
    [InlineData(4, 45)]
    [InlineData(5, 55)]
    [InlineData(6, 65)]
    [InlineData(7, 70)]
    [InlineData(8, 80)]
    [InlineData(9, 90)]
    public void EachLevelAddsItsClockBonus(int level, int seconds)
    {
        // The start clock is the base 30 plus each level's bonus, from 0 at level 0 to 60 at level
        // 9.
        Assert.Contains($"clock {seconds}.00 ", Play(level.ToString(), "wait 1", "wait 0.02"));
    }

    [Fact]
    public void EscapeIsIgnoredOnceTheRaceHasEnded()
    {
        Racing();
        Assert.Contains("panels 0 ", Then("ring", "ring", "ring", "key Escape 0.02"));
        Assert.Equal(1, Time.timeScale);
        // Four seconds plus a frame reopen the race, and 36 seconds run the clock out. Escape then
        // leaves the loss panel as it is.
        Assert.Contains("ads 1 | clock 0.00", Then("click Restart", "wait 4.02", "wait 36", "key Escape 0.02"));
        Assert.Contains("panels 2 ", Then("key Escape 0.02"));
    }
}
