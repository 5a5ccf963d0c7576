/*
 * Drives whole rounds of the game through its scenes: a shot's bounce and hit, death, scoring and
 * respawn, the camera shake, the countdown and its draw or win, knockouts, reloading and the title
 * screen. Each test loads a scene by name, advances it with Step, feeds controller lines through
 * Say and checks objects reached through Arena, Tagged and Named. All tests share the devices
 * fixture and run one at a time, so the base constructor's release of the toaster line and drain
 * of pending reads comes before each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RoundTests : ArenaTest
{
    public RoundTests(Devices devices) : base(devices)
    {
    }

    [Fact]
    public void AShotBouncesOnTheFloorThenHitsTheToasterAndDies()
    {
        Load("TestScene");
        // The same 26-step lead that ShoesTests waits before its first shot.
        Step(26);
        Say("shoes", "2");
        Step(20);
        // Assert.Single both checks that exactly one projectile exists and returns it for the
        // later checks.
        var shot = Assert.Single(Tagged("Projectile"));
        var audio = shot.GetComponent<AudioSource>();
        Assert.Equal("Bounce", audio.clip.name);
        Assert.True(audio.isPlaying);
        Assert.True(shot.collider2D.enabled);
        // Thirty more steps carry the shot into the toaster: its health reads 75, the shot's
        // collider is off and its animator flags it dead.
        Step(30);
        Assert.Equal(75, Arena.toaster.GetComponent<HealthComponent>().getHealth());
        Assert.False(shot.collider2D.enabled);
        Assert.True(shot.GetComponent<Animator>().GetBool("dead"));
        Step(15);
        // Assert.False on a Unity object uses its bool conversion, which is false once the object
        // is destroyed, so the shot is gone 15 steps after dying.
        Assert.False(shot);
    }

    [Fact]
    public void ADeadPlayerScoresForItsEnemyAndRespawnsAfterItsTime()
    {
        Load("TestScene");
        Step(2);
        var toaster = Arena.toaster;
        var respawnable = toaster.GetComponent<RespawnableComponent>();
        var audio = toaster.GetComponent<AudioSource>();
        var camera = respawnable.cameraShake.transform;
        var where = toaster.transform.position;
        // A loss of 100 is the death case: one step later the toaster is hidden, left where it
        // stood, down to 2 lives, and the other side's score reads 1.
        toaster.GetComponent<HealthComponent>().modifyHealth(-100);
        Step(1);
        Assert.False(toaster.GetComponent<SpriteRenderer>().enabled);
        Assert.False(toaster.collider2D.enabled);
        Assert.Equal(where, toaster.transform.position);
        Assert.Equal(2, respawnable.numLives);
        Assert.Equal(where, Named("DeathEffect(Clone)").transform.position);
        Assert.Equal("Shoes: 1", Arena.scoreTexts[1].text);
        Assert.NotEqual(0, camera.position.x);
        Assert.Equal("ToasterDeath", audio.clip.name);
        Assert.True(audio.isPlaying);
        // Past the respawn time the toaster is back at 100 health; only x is compared against the
        // spawn points.
        Step(101);
        Assert.Equal(100, toaster.GetComponent<HealthComponent>().getHealth());
        Assert.True(toaster.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains(respawnable.spawnPoints, s => s.position.x == toaster.transform.position.x);
        Assert.Equal("ToasterRespawn", audio.clip.name);
    }

    [Fact]
    public void APlayerDiesOnlyWhenItsHealthCrossesZeroAndOnce()
    {
        Load("TestScene");
        Step(1);
        var health = Arena.shoes.GetComponent<HealthComponent>();
        var respawnable = Arena.shoes.GetComponent<RespawnableComponent>();
        // -99 leaves 1 health and no life is lost, the next -1 reaches zero and costs one, and a
        // further -10 below zero costs none, so a death counts once.
        health.modifyHealth(-99);
        Assert.Equal(3, respawnable.numLives);
        health.modifyHealth(-1);
        Assert.Equal(2, respawnable.numLives);
        health.modifyHealth(-10);
        Assert.Equal(2, respawnable.numLives);
        // Shoes dying scores for the toaster, whose text is index 0.
        Assert.Equal("Toaster: 1", Arena.scoreTexts[0].text);
    }

    [Fact]
    public void APointShowsTheSidesPrefixAndNewScore()
    {
        Load("TestScene");
        var scoreManager = Arena.toaster.GetComponent<RespawnableComponent>().scoreManager;
        scoreManager.addPoint(0);
        scoreManager.addPoint(0);
        Assert.Equal("Toaster: 2", Arena.scoreTexts[0].text);
        Assert.Equal("Shoes: 0", Arena.scoreTexts[1].text);
    }

    [Fact]
    public void TheCameraShakesAroundWhereItStoodThenComesBack()
    {
        Load("TestScene");
        var camera = Arena.toaster.GetComponent<RespawnableComponent>().cameraShake;
        var where = camera.transform.position;
        camera.Shake();
        Step(1);
        var offset = camera.transform.position - where;
        // The offset's length must be above 1e-6, so the camera moved, and no more than 0.5.
        Assert.InRange(Math.Sqrt(offset.x * offset.x + offset.y * offset.y + offset.z * offset.z), 1e-6, 0.5);
        Step(30);
        // After 30 more steps the camera is back exactly at the saved position.
        Assert.Equal(where, camera.transform.position);
    }

    [Fact]
    public void TheTimerCountsDownShakesAndEndsTheRoundInADraw()
    {
        Load("TestScene");
        Step(1);
        Assert.Equal("0:29", Arena.timerText.text);
        // 6.01 less one step falls just under 6 and the seconds show without the fraction, giving
        // 0:05.
        Arena.timedRound.currentTimeRemaining = 6.01f;
        Step(1);
        Assert.Equal("0:05", Arena.timerText.text);
        Step(5);
        Assert.True(Arena.timerText.transform.localScale.x > 1);
        Step(200);
        Assert.NotEqual(0, Arena.timerText.transform.localPosition.x);
        Step(70);
        // A shot fired late in the round; 25 steps on, no projectile and no player is left.
        Say("shoes", "8");
        Step(25);
        Assert.Empty(Tagged("Projectile"));
        Assert.Empty(Tagged("Player"));
        Assert.True(Arena.gameOverPanel.activeSelf);
        Assert.Equal("DRAW!!!", Arena.gameOverText.text);
        Assert.Equal("0:00", Arena.timerText.text);
        Step(5);
        Assert.False(Arena.timerText.enabled);
    }

    [Fact]
    public void TheTimedRoundGoesToTheSideWithMoreLives()
    {
        // Shoes keep 2 lives in both passes, so 3 toaster lives wins for the toaster and 1 for the
        // shoes; 0.01 seconds left ends the round on the next step.
        foreach (var (toasterLives, winner) in new[] { (3, "TOASTER WINS!"), (1, "SHOES WINS!") })
        {
            Load("TestScene");
            Arena.toaster.GetComponent<RespawnableComponent>().numLives = toasterLives;
            Arena.shoes.GetComponent<RespawnableComponent>().numLives = 2;
            Arena.timedRound.currentTimeRemaining = 0.01f;
            Step(1);
            Assert.Equal(winner, Arena.gameOverText.text);
        }
    }

    [Fact]
    public void TheFirstKnockoutEndsTheRoundForTheOtherSide()
    {
        foreach (var (loser, winner) in new[] { ("Toaster", "SHOES WINS!"), ("Shoes", "TOASTER WINS!") })
        {
            // In Knockout the first death ends the round, where TestScene respawns the player.
            Load("Knockout");
            Step(1);
            (loser == "Toaster" ? Arena.toaster : Arena.shoes).GetComponent<HealthComponent>().modifyHealth(-100);
            Step(1);
            Assert.Equal(winner, Arena.gameOverText.text);
            Assert.True(Arena.gameOverPanel.activeSelf);
            Assert.Empty(Tagged("Player"));
        }
    }

    [Fact]
    public void SpaceReloadsTheLevelBeingPlayed()
    {
        Load("Knockout");
        Step(1);
        var toaster = Arena.toaster;
        toaster.GetComponent<HealthComponent>().modifyHealth(-50);
        // Console input now holds a space line; the loop steps until the old toaster is destroyed
        // by the reload, at most 50 times.
        Console.SetIn(new StringReader("space\n"));
        for (int i = 0; i < 50 && toaster; i++) Step();
        Assert.False(toaster);
        // Level 2 is the Knockout scene loaded above, and a fresh toaster at 100 health shows the
        // earlier damage did not carry over.
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(100, Arena.toaster.GetComponent<HealthComponent>().getHealth());
    }

    [Fact]
    public void TheTitlePulsesAndTheGameOverPanelHidesWhenTheLevelStarts()
    {
        Load("Title");
        var title = Named("TitleText").transform;
        Step(1);
        var scale = title.localScale.x;
        Step(1);
        Assert.NotEqual(scale, title.localScale.x);
        // The comma expression steps once after each check, so the scale is checked across 100
        // steps.
        for (int i = 0; i < 100; i++, Step(1)) Assert.InRange(title.localScale.x, 0.89f, 1.11f);
        Load("TestScene");
        // The game-over panel is still shown right after loading and hidden one step later.
        Assert.True(Arena.gameOverPanel.activeSelf);
        Step(1);
        Assert.False(Arena.gameOverPanel.activeSelf);
    }
}
