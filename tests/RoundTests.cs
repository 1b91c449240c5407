/*
 * Plays whole rounds through Play's text commands and checks the status line each command returns,
 * the printed sound names and the values kept in PlayerPrefs. Restart builds a new scene on the
 * same prefs file, so a stored high score or intro flag carries into the next run. Passing
 * introSeen writes that flag in advance, so the intro is skipped.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Xunit;

public class RoundTests
{
    const string Miss = "down -8.25 -3"; // 94 degrees: up and back off the left edge

    [Fact]
    public void AimShootAndHitABird()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "click play");
        // Pressing near the bow turns it to 8.5 and nocks an arrow at its tip.
        Assert.Contains("bow 8.5 | arrow -8.46,-0.51 8.5 nocked", play.Run("down -8.79 -1.06"));
        Assert.Contains("bow 8.5", play.Run("down -7 -3")); // above-right of the bow: the angle stays
        string flying = play.Run("up", "frames 20");
        Assert.Contains("arrow 0.77,0.30 1.8 flying | camera 0.77", flying); // turned from 8.5 along its path
        // Two presses but one pull sound: the second press plays no second pull.
        Assert.Single(Regex.Matches(play.printed.ToString(), "sound: stringPull"));
        Assert.Contains("sound: stringRelease", play.printed.ToString());
        Assert.Contains("sound: arrowSwoosh", play.printed.ToString());

        // Fifteen more frames carry the arrow into the first bird, giving 10 points, a stuck arrow
        // and a dropping bird.
        string hit = play.Run("frames 15");
        Assert.Contains("scoreText=10 ", hit);
        Assert.Contains("stuck", hit);
        Assert.Contains("target1 7.67,-2.", hit); // dropped 2
        Assert.Contains("BirdDeadAnimation", hit);
        Assert.Contains("target1 7.67,-4.", play.Run("frames 30")); // falling
        // Forty frames later a fresh arrow is nocked and the camera is back at 0. The bird flies
        // again from an x between 0.00 and 3.99.
        string respawned = play.Run("frames 40");
        Assert.Contains("arrow -8.46,-0.51 8.5 nocked | camera 0.00 | target1", respawned);
        Assert.Matches(@"target1 [0-3]\.\d\d,[-\d.]+ on BirdFlyAnimation", respawned);
    }

    [Fact]
    public void ThirdMissEndsTheRoundAndTheHighScoreIsKeptAcrossRunsUntilBeaten()
    {
        using Play play = new Play(introSeen: true);
        // This first shot is the hit from the test above, so the score and high score are both 10
        // when the third miss ends the round.
        play.Run("frames 1", "click play", "down -8.79 -1.06", "up", "frames 120");
        Assert.Contains("game arrows 2", play.Run(Miss, "up", "frames 360"));
        Assert.Contains("game arrows 1", play.Run(Miss, "up", "frames 360"));
        string over = play.Run(Miss, "up", "frames 360");
        Assert.Contains("gameOverCanvas(endscoreText=  10 endHighscoreText=  10) | over arrows 0", over);
        Assert.DoesNotContain(" on ", over.Split("targetEagle")[0]); // the birds are put away

        // A new run reads the same prefs, so scoring nothing still shows the stored 10 as the high
        // score.
        play.Restart();
        play.Run("frames 1", "click play");
        play.bow.setPoints(-1);
        Assert.Contains("gameOverCanvas(endscoreText=  00 endHighscoreText=  10)", play.Run("frames 1"));
    }

    [Fact]
    public void AngelBirdIntroPausesOncePerInstallAndHittingItEndsTheRound()
    {
        using Play play = new Play();
        play.Run("frames 1", "click play");
        // By 300 frames the intro canvas is up, with the timer at 56 and the angel bird at x 8.3.
        string intro = play.Run("frames 300");
        Assert.Contains("firstinstructionsCanvas(FisritinstructionText=Hitting an angle will gameover. FisritinstructionImage=greenbird)", intro);
        Assert.Contains("timeText=56", intro);
        Assert.Contains("targetBed 8.3", intro);
        play.Run("frames 120");
        Assert.DoesNotContain("firstinstructionsCanvas", play.Run("click pause"));
        Assert.Contains("timeText=55", play.Run("frames 60")); // the timer held through the intro

        // The intro stored its flag on the first run, so the second run skips it.
        play.Restart();
        play.Run("frames 1", "click play");
        Assert.DoesNotContain("firstinstructionsCanvas", play.Run("frames 300"));

        play.Restart();
        play.Run("frames 1", "click play", "down -8.79 -1.06");
        play.scene.targetBed.transform.position = new Vector3(-7.5f, -0.5f, 0); // in the arrow's path
        // Two frames are enough for the arrow to reach the angel bird and end the round.
        string over = play.Run("up", "frames 2");
        Assert.Contains("| over arrows 0", over);
        Assert.Contains("targetBed 20.00", over); // respawned as the round ended
    }

    [Fact]
    public void TimeUpEndsTheRound()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "click play");
        // After 3540 frames the timer reads 1, and 61 more frames run it out.
        Assert.Contains("timeText=1 ", play.Run("frames 3540"));
        string over = play.Run("frames 61");
        Assert.Contains("gameOverCanvas(endscoreText=  00", over);
        Assert.Contains("| over arrows 0", over);
    }

    [Fact]
    public void SecondBirdMovesTwoSecondsIntoEachCycleAtThirtyFramesASecond()
    {
        using Play play = new Play(introSeen: true);
        play.Run("fps 30", "frames 1", "click play");
        // At 30 frames a second, 1 + 58 = 59 frames is just under 2 seconds, so the second bird is
        // still at its start. Two more frames pass 2 seconds, and the bird has moved.
        Assert.Contains("target2 -7.64,3.75 on", play.Run("frames 58"));
        Assert.DoesNotContain("target2 -7.64,3.75", play.Run("frames 2"));
    }

    [Fact]
    public void PauseHoldsTheRoundAndLosingFocusPauses()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "click play", "frames 120");
        string paused = play.Run("click pause");
        Assert.StartsWith("click pause | ResumeCanvas | gameCanvas(scoreText=0 timeText=58 ", paused);
        Assert.Contains("target1 7.67,-0.26 off BirdIdleAnimation", paused);
        play.Run("frames 120");
        Assert.Matches("^click pause \\| gameCanvas.*target1 [-\\d.,]+ on BirdFlyAnimation", play.Run("click pause"));
        Assert.Contains("timeText=57 ", play.Run("frames 60")); // 3 s played, the 2 s paused held
        Assert.StartsWith("focus off | ResumeCanvas", play.Run("focus off"));
        Assert.StartsWith("focus on | ResumeCanvas", play.Run("focus on"));
    }

    [Fact]
    public void MenuFromGameOverResetsTheBirdsAndRetryStartsAgain()
    {
        using Play play = new Play(online: false, introSeen: true);
        play.Run("frames 1", "click play", "frames 300");
        // The scene is offline, so game over shows no interstitial. The 10 points followed by -1
        // end the round with a score.
        play.bow.setPoints(10);
        play.bow.setPoints(-1);
        string menu = play.Run("click menu");
        // Going to the menu from game over puts all three birds back at their start places,
        // switched off.
        Assert.StartsWith("click menu | menuCanvas | over arrows 3", menu);
        Assert.Contains("target1 7.67,-0.26 off", menu);
        Assert.Contains("target2 -7.64,3.75 off", menu);
        Assert.Contains("targetBed 19.05,-1.76 off", menu);
        play.Run("click play", "frames 60");
        play.bow.setPoints(0);
        Assert.Contains("gameCanvas(scoreText=0 timeText=60 star1=arrowOn star2=arrowOn star3=arrowOn", play.Run("click retry"));
        Assert.Contains("game arrows 3", play.Run("frames 1"));
    }

    [Fact]
    public void EscapeDuringPlayQuits()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "key escape");
        Assert.False(play.scene.quit); // on the menu it does nothing
        play.Run("click play", "key escape");
        Assert.True(play.scene.quit);
    }

    [Fact]
    public void SetPointsCodes()
    {
        using Play play = new Play(introSeen: true);
        play.Run("frames 1", "click play");
        BowAndArrow bow = play.bow;
        bow.setPoints(50);
        bow.setPoints(60); // 110: one whole hundred
        Assert.Equal(110, bow.score);
        Assert.Equal(1, PlayerPrefs.GetInt("Scoreup100"));
        bow.setPoints(100);
        Assert.Equal(210, bow.score);
        Assert.Equal(2, PlayerPrefs.GetInt("Scoreup100"));
        bow.setPoints(1);
        Assert.Equal(3, bow.arrows); // capped
        bow.setPoints(0);
        bow.setPoints(1);
        Assert.Equal(3, bow.arrows);
        bow.setPoints(0);
        bow.setPoints(0);
        Assert.Equal(BowAndArrow.GameStates.game, bow.gameState);
        bow.setPoints(-1);
        Assert.Equal(BowAndArrow.GameStates.over, bow.gameState);
    }
}
