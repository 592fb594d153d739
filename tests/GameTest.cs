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
        Scenes.Register();
    }

    // The host started at a scene, as `dotnet run --project host SCENE` does.
    protected static void Start(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    // The text an object shows.
    protected static string Shown(string path)
    {
        return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // Clicks the story's text box until it shows the text.
    protected static void NextUntil(string text)
    {
        for (int i = 0; i < 60 && Shown("txtMessage") != text; i++) Play("press imgMessage");
        Assert.Equal(text, Shown("txtMessage"));
    }

    // The player's commands, one a line, as the host reads them; then the screen.
    protected static string Play(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Program.Act(command));
        return Program.Screen();
    }
}
