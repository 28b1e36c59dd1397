// Plays the example's scene as a player would: starts it with saved values, and types commands.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Calls share PlayerPrefs, the console and the scene, which is why test parallelization is
/// disabled for the assembly.
/// </summary>
public static class Game
{
    // Starts the game on these saved values ("Key", value, ...) alone; returns what it printed
    public static string Start(params object[] Saved)
    {
        int i;
        PlayerPrefs.DeleteAll();
        // Saved alternates keys and ints; an odd count or a non-int value throws.
        for (i = 0; i < Saved.Length; i += 2)
        {
            PlayerPrefs.SetInt((string)Saved[i], (int)Saved[i + 1]);
        }
        return Capture(Host.Start);
    }

    // Quits, then starts the program again
    public static string Restart()
    {
        Application.Quit();
        return Capture(Host.Start);
    }

    // Types the commands; returns what they printed
    public static string Run(params string[] Commands)
    {
        return Capture(() =>
        {
            foreach (string Command in Commands)
            {
                Host.Command(Command);
            }
        });
    }

    public static UIManager UI
    {
        get { return (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager)); }
    }

    private static string Capture(Action Action)
    {
        StringWriter Output = new StringWriter();
        Console.SetOut(Output);
        Action();
        return Output.ToString();
    }
}
