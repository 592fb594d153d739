using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: its own persistentDataPath, no saved game, and the host's scenes registered.
public abstract class GameTest
{
    protected GameTest()
    {
        string dir = Path.Combine(Path.GetTempPath(), "lordknights-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("LORDKNIGHTS_DATA", dir);
        Utils.deleteDataFile();
        Host.errors.Clear();
        Host.quit = false;
        Host.keys.Clear();
    }
}
