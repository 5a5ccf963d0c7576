/*
 * Checks the shoes side, driven by lines written to the shoes device: jumps and facing, the jump
 * limit, readings too close together, shots with a cooldown, and landing. Each test loads
 * TestScene, waits a few steps before its first reading, then checks the rigidbody, scale,
 * JumpCounter and animator.
 */
using UnityEngine;
using Xunit;

public class ShoesTests : ArenaTest
{
    public ShoesTests(Devices devices) : base(devices)
    {
    }

    [Fact]
    public void AToeJumpsUpAndToItsSide()
    {
        Load("TestScene");
        Step(6);
        var body = Arena.shoes.rigidbody2D;
        Say("shoes", "1");
        Step(2);
        // Reading 1 pushes left and up and sets scale x to -1; reading 4 does the reverse, and two
        // jumps are counted.
        Assert.True(body.velocity.x < 0 && body.velocity.y > 5);
        Assert.Equal(-1, Arena.shoes.transform.localScale.x);
        Step(5);
        Say("shoes", "4");
        Step(2);
        Assert.True(body.velocity.x > 0 && body.velocity.y > 5);
        Assert.Equal(1, Arena.shoes.transform.localScale.x);
        Assert.Equal(2, Arena.shoes.GetComponent<JumpCounter>().jumps);
    }

    [Fact]
    public void ToesTooSoonArePassedOverAndPastMaxJumpsAToeTurnsTheShoes()
    {
        Load("TestScene");
        Step(6);
        var body = Arena.shoes.rigidbody2D;
        var jumps = Arena.shoes.GetComponent<JumpCounter>();
        Say("shoes", "4");
        // A second 4 only one step after the first is passed over, leaving one jump.
        Step(1);
        Say("shoes", "4");
        Step(2);
        Assert.Equal(1, jumps.jumps);
        Step(5);
        Say("shoes", "4");
        Step(8);
        Assert.Equal(2, jumps.jumps);
        var velocity = body.velocity;
        // With jumps at 2, the 1 reading adds no jump: x speed is negated exactly and y keeps
        // falling, so only the direction turns.
        Say("shoes", "1");
        Step(2);
        Assert.Equal(2, jumps.jumps);
        Assert.Equal(-velocity.x, body.velocity.x);
        Assert.True(body.velocity.y < velocity.y);
        Assert.Equal(-1, Arena.shoes.transform.localScale.x);
    }

    [Fact]
    public void ABackReadingFiresAShotToItsSideOncePerCooldown()
    {
        Load("TestScene");
        Step(26);
        Say("shoes", "8");
        Step(2);
        var shot = Assert.Single(Tagged("Projectile"));
        // Reading 8 fires towards positive x; the 2 two steps later is inside the cooldown and
        // makes no second shot.
        Assert.True(shot.rigidbody2D.velocity.x > 0);
        Assert.True(Arena.shoes.GetComponent<Animator>().GetBool("shoot"));
        Say("shoes", "2");
        Step(2);
        Assert.Single(Tagged("Projectile"));
        Step(25);
        Say("shoes", "2");
        Step(2);
        // The check skips projectiles whose rigidbody2D is missing or destroyed.
        Assert.Contains(Tagged("Projectile"), p => p.rigidbody2D && p.rigidbody2D.velocity.x < 0);
    }

    [Fact]
    public void LandingResetsTheJumpsStopsTheSidewaysSpeedAndSetsGrounded()
    {
        Load("TestScene");
        Step(6);
        var animator = Arena.shoes.GetComponent<Animator>();
        var jumps = Arena.shoes.GetComponent<JumpCounter>();
        Say("shoes", "1");
        Step(3);
        Assert.False(animator.GetBool("isGrounded"));
        Assert.Equal(1, jumps.jumps);
        Step(110);
        Assert.True(animator.GetBool("isGrounded"));
        Assert.Equal(0, jumps.jumps);
        Assert.Equal(0, Arena.shoes.rigidbody2D.velocity.x);
        // After 110 steps the shoes rest at y 0.5, within 0.01.
        Assert.Equal(0.5f, Arena.shoes.transform.position.y, 0.01f);
    }
}
