/*
 * Base for the scene tests. The constructor points persistentDataPath at a new temporary folder,
 * clears the video-failure switch and builds the scene, so every test starts with no saved data;
 * Dispose clears the host. Helpers run console-style commands, capture printed output and fetch
 * components by path.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a new persistent data folder and the example's scene, freshly loaded.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        // Tests run one at a time because these environment variables and the host are shared by
        // the whole process.
        Environment.SetEnvironmentVariable("VELNOTIA_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("VELNOTIA_NO_VIDEO", null);
        Host.Clear();
        Program.BuildScene();
    }

    public void Dispose()
    {
        Host.Clear();
    }

    protected static void Run(string command)
    {
        Program.Run(command.Split(' '));
    }

    /// <summary>What the action prints, log lines included.</summary>
    protected static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Get<T>(string path)
    {
        return Program.Find(path).GetComponent<T>();
    }
}
