/*
 * Checks the toaster side, driven by lines written to the toaster device: leaving the title,
 * walking and turning, facing held while charging, jumping, and the charged beam with its cancel
 * and re-press. Every test starts with the toaster line at 0, so a reading stays held until
 * another line is written.
 */
using UnityEngine;
using Xunit;

public class ToasterTests : ArenaTest
{
    public ToasterTests(Devices devices) : base(devices)
    {
    }

    [Fact]
    public void TheLeverAtTheTitleLoadsTheArenaAndTheArrowsDoNot()
    {
        Load("Title");
        // 112 at the title leaves the level at 0, while 1 loads level 1 with a toaster in it.
        Say("toaster", "112");
        Step(3);
        Assert.Equal(0, Application.loadedLevel);
        Say("toaster", "1");
        Step(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Arena.toaster);
    }

    [Fact]
    public void LeftAndRightWalkTheToasterAndTurnIt()
    {
        Load("TestScene");
        var toaster = Arena.toaster.transform;
        Say("toaster", "16");
        Step(10);
        // After 16, ten steps take the toaster left of -4.5 and turn its scale to -1, yet
        // xVelocity reads 1, so it is not a signed speed.
        Assert.True(toaster.position.x < -4.5f);
        Assert.Equal(-1, toaster.localScale.x);
        Assert.Equal(1, Arena.toaster.GetComponent<Animator>().GetFloat("xVelocity"));
        var x = toaster.position.x;
        Say("toaster", "64");
        Step(10);
        Assert.True(toaster.position.x > x + 0.5f);
        Assert.Equal(1, toaster.localScale.x);
    }

    [Fact]
    public void ChargingLocksTheFacing()
    {
        Load("TestScene");
        Say("toaster", "1");
        Step(2);
        // 17 comes while the charge from 1 is held: the toaster still moves left past -4.2 but its
        // scale stays 1.
        Say("toaster", "17");
        Step(5);
        Assert.True(Arena.toaster.transform.position.x < -4.2f);
        Assert.Equal(1, Arena.toaster.transform.localScale.x);
    }

    [Fact]
    public void BagelJumpsFromTheGroundOnly()
    {
        Load("TestScene");
        Step(2);
        Say("toaster", "2");
        Step(1);
        var body = Arena.toaster.rigidbody2D;
        // Upward speed is above 5 one step after reading 2; ten steps later it has dropped by more
        // than 1 while the toaster is above y 1.
        var v = body.velocity.y;
        Assert.True(v > 5);
        Step(10);
        Assert.True(body.velocity.y < v - 1);
        Assert.True(Arena.toaster.transform.position.y > 1);
    }

    [Fact]
    public void AHeldLeverChargesThenFiresABeamTowardsTheFacingSideAndWaitsForARelease()
    {
        Load("TestScene");
        // Reading 16 first turns the toaster left, so the beam from 1 leaves towards negative x.
        Say("toaster", "16");
        Step(2);
        Say("toaster", "1");
        Step(2);
        var charged = Arena.toaster.GetComponent<ChargedAttackComponent>();
        var glow = charged.projectilePosition.GetComponent<SpriteRenderer>();
        var audio = Arena.toaster.GetComponent<AudioSource>();
        Assert.True(glow.enabled);
        Assert.Equal("Charging", audio.clip.name);
        Assert.Empty(Tagged("Projectile"));
        // 50 held steps finish the charge: a single projectile left of the muzzle point, the glow
        // off and the clip changed to Firing.
        Step(50);
        var beam = Assert.Single(Tagged("Projectile"));
        Assert.True(beam.rigidbody2D.velocity.x < 0);
        Assert.True(beam.transform.position.x < charged.projectilePosition.position.x);
        Assert.False(glow.enabled);
        Assert.Equal("Firing", audio.clip.name);

        // The lever is still held: no new charge. The beam dies at the wall.
        Step(30);
        Assert.False(glow.enabled);
        Assert.False(beam.collider2D.enabled);
        Assert.True(beam.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void ReleasingTheLeverCancelsTheChargeAndAPressChargesAgain()
    {
        Load("TestScene");
        Say("toaster", "1");
        Step(5);
        var glow = Arena.toaster.GetComponent<ChargedAttackComponent>().projectilePosition.GetComponent<SpriteRenderer>();
        Say("toaster", "0");
        Step(8);
        // The glow is still on 8 steps after the release and off by 11; a fresh 1 lights it again
        // without firing.
        Assert.True(glow.enabled);
        Step(3);
        Assert.False(glow.enabled);
        Assert.False(Arena.toaster.GetComponent<AudioSource>().isPlaying);
        Say("toaster", "1");
        Step(2);
        Assert.True(glow.enabled);
        Assert.Empty(Tagged("Projectile"));
    }
}
