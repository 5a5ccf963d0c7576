/*
 * Gives level tests a base that registers the Arena levels once, in the static constructor, and
 * drives the engine by explicit Step calls instead of the real-time Run loop.
 */
using System.Linq;
using UnityEngine;

// Runs the levels that examples/Arena builds, frame by frame.
public abstract class ArenaTest : DeviceTest
{
    static ArenaTest()
    {
        Arena.AddLevels();
    }

    protected ArenaTest(Devices devices) : base(devices)
    {
    }

    protected static void Load(string level)
    {
        Application.LoadLevel(level);
        // LoadLevel only sets the pending level, and the load happens at the end of this Step.
        Engine.Step();
    }

    protected static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>
    /// Only active objects are searched, so inactive prefabs and objects tagged Player are not
    /// found.
    /// </summary>
    protected static GameObject Named(string name) => Tagged("Untagged").FirstOrDefault(o => o.name == name);
}
