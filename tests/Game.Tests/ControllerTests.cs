/*
 * Checks the Toaster and Shoes singletons against lines written to their serial devices. Each line
 * is a number whose bits set flags or sensors. The tests pin down what happens on a bad line or an
 * absent line, and how each controller moves to another port and releases it. Instance is shared
 * across tests, so every test that changes a port restores it in a finally block.
 */
using System;
using SimpleSerialComConsole;
using Xunit;

public class ControllerTests : DeviceTest
{
    public ControllerTests(Devices devices) : base(devices)
    {
    }

    static string Read(string line)
    {
        Say("toaster", line);
        return Toaster.Instance.getToaster().ToString();
    }

    static (bool, bool, bool, bool) ReadShoes(string line, string device = "shoes")
    {
        if (line != null) Say(device, line);
        var s = Shoes.Instance.getShoe();
        return (s.LeftToe, s.LeftBack, s.RightToe, s.RightBack);
    }

    [Fact]
    public void ToasterSetsOneFlagABitAndKeepsTheLastStateOnATimeoutOrABadLine()
    {
        // 5 is 1 + 4, two bits, and two names come back.
        Assert.Equal("Lever Frozen ", Read("5"));
        // 122 is 2 + 8 + 16 + 32 + 64, five bits, giving five names; asking again with no new line
        // returns the same state.
        Assert.Equal("Bagel Cancel Left Mid Right ", Read("122"));
        Assert.Equal("Bagel Cancel Left Mid Right ", Toaster.Instance.getToaster().ToString());
        Assert.Equal("Bagel Cancel Left Mid Right ", Read("lever"));
        Assert.Equal("Bagel Cancel Left Mid Right ", Read("70000"));
        // Zero clears every flag, so the text is empty.
        Assert.Equal("", Read("0"));
    }

    [Fact]
    public void ShoesSetOneSensorABitAndNothingOnATimeoutOrABadLine()
    {
        Assert.Equal((true, false, false, false), ReadShoes("1"));
        Assert.Equal((false, true, false, false), ReadShoes("2"));
        Assert.Equal((false, false, true, false), ReadShoes("4"));
        Assert.Equal((false, false, false, true), ReadShoes("8"));
        Assert.Equal((true, false, true, false), ReadShoes("5"));
        // Unlike the Toaster, which keeps its last state, the Shoes report no sensors on a
        // non-numeric line or on no line at all.
        Assert.Equal((false, false, false, false), ReadShoes("toe"));
        Assert.Equal((false, false, false, false), ReadShoes(null));
    }

    [Fact]
    public void ToasterMovesToAnotherPortAndReleasesIt()
    {
        // socat links a pseudo-terminal pair, so text written to toaster5 is read by the Toaster
        // on COM5.
        devices.Start("socat", "pty,raw,echo=0,link=COM5 pty,raw,echo=0,link=toaster5", "COM5", "toaster5");
        try
        {
            Toaster.Instance.setComPort(5);
            Say("toaster5", "2");
            Assert.Equal("Bagel ", Toaster.Instance.getToaster().ToString());
            Toaster.Instance.CloseThePort();
            // After CloseThePort, reading throws InvalidOperationException instead of returning a
            // stale state.
            Assert.Throws<InvalidOperationException>(() => Toaster.Instance.getToaster());
        }
        finally
        {
            // Runs even when an assertion fails, so later tests find the shared Toaster back on
            // port 3.
            Toaster.Instance.setComPort(3);
        }
    }

    [Fact]
    public void ShoesMoveToAnotherPortAndReleaseIt()
    {
        devices.Start("socat", "pty,raw,echo=0,link=COM6 pty,raw,echo=0,link=shoes6", "COM6", "shoes6");
        try
        {
            Shoes.Instance.setComPort(6);
            Assert.Equal((false, false, true, false), ReadShoes("4", "shoes6"));
            Shoes.Instance.CloseThePort();
            Assert.Throws<InvalidOperationException>(() => Shoes.Instance.getShoe());
        }
        finally
        {
            Shoes.Instance.setComPort(4);
        }
    }
}
