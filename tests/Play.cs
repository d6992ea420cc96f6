using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene through the host's command runner, as a player types, and returns what it printed.</summary>
static class Play
{
    /// <summary>A null scene goes on with the one loaded.</summary>
    public static string Run(string scene, string commands)
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Input.acceleration = default;
            var host = new Host();
            if (scene != null) host.Load(scene);
            foreach (var line in commands.Split('\n')) host.Command(line);
        }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    /// <summary>Fresh progress, kept in memory only.</summary>
    public static void Reset()
    {
        PlayerPrefs.Open(null);
        InstallCheckPlugin.Installed.Clear();
    }
}
