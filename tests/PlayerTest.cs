using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player from empty prefs and drives it with typed commands.
public abstract class PlayerTest
{
    readonly StringWriter output = new StringWriter();

    protected PlayerTest()
    {
        PlayerPrefs.Open(null);
        Host.output = output;
        Player.Start();
    }

    // What the commands printed, a line each.
    protected string[] Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Player.Execute(command);
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    protected static GameObject Find(string name)
    {
        return Player.Find(name);
    }

    protected static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }
}
