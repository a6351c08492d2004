using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example from fresh saves and records what the run prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        // The picked mode is kept in memory, not in the saves.
        ModeInfo.GetSington().SetFreeMode(false);
    }

    protected void Start(string scene) => Example.Start(scene);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Example.Command(command);
    }

    protected string Log => log.ToString();

    protected string Screen => Host.Screen();

    public void Dispose()
    {
        ModeInfo.GetSington().SetFreeMode(false);
        Console.SetOut(console);
    }
}
