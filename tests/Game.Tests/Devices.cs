using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SimpleSerialComConsole;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The controller stand-ins (stubs/serial-devices.sh), up in the tests' working folder for the whole run.
public sealed class Devices : IDisposable
{
    readonly List<Process> running = new List<Process>();

    public Devices()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "stubs/serial-devices.sh"))) root = Path.GetDirectoryName(root);
        Start("bash", Path.Combine(root, "stubs/serial-devices.sh"), "COM3", "toaster", "COM4", "shoes");
    }

    // Starts a process and waits for the device links it makes, anew.
    public void Start(string file, string arguments, params string[] links)
    {
        Array.ForEach(links, File.Delete);
        running.Add(Process.Start(file, arguments));
        for (int i = 0; i < 100 && !links.All(File.Exists); i++) Thread.Sleep(50);
    }

    public void Dispose() => running.ForEach(p => p.Kill(true));
}

[CollectionDefinition("devices")]
public class DevicesCollection : ICollectionFixture<Devices>
{
}

[Collection("devices")]
public abstract class DeviceTest
{
    protected readonly Devices devices;

    // Every test starts with the toaster released and no line left unread.
    protected DeviceTest(Devices devices)
    {
        this.devices = devices;
        Say("toaster", "0");
        for (int i = 0; i < 20; i++)
        {
            Toaster.Instance.getToaster();
            Shoes.Instance.getShoe();
        }
    }

    // A controller speaks one line; the wait lets it reach the game's port.
    protected static void Say(string device, string line)
    {
        File.WriteAllText(device, line + "\n");
        Thread.Sleep(30);
    }
}
