using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Helpers of the tests: a new player's save, and what the game prints while an action runs.
static class Game
{
    public static PlayerSave NewPlayer()
    {
        PlayerPrefs.DeleteAll();
        return ReloadPlayer();
    }

    public static PlayerSave ReloadPlayer()
    {
        typeof(PlayerSave).GetField("ins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return PlayerSave.Ins;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
