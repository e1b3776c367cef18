// Shared by the tests: each test starts the game afresh through the example's host, with a save
// folder of its own and a fixed random seed, and fails on any script exception the engine printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected Play()
    {
        Console.SetOut(log);
        Host.SaveFolder = folder;
        UnityEngine.Random.InitState(7);
    }

    protected string Log => log.ToString();
    protected string SaveFile => Directory.GetFiles(folder).Single();

    // Through the loader to the map, tapped and playing.
    protected void Playing(params string[] settings)
    {
        Host.Start(settings);
        Run("wait 5", "press TapToStartButton", "wait 3");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    }

    protected static string Text(string name) => Find<Text>(name).text;

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
        Assert.DoesNotContain("Exception", Log);
    }
}
