// Test host: starts the game the way the example does, on a fresh engine.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Launch
{
    /// <summary>Resets the engine (keeping PlayerPrefs when asked, as a new launch does), boots and runs one frame.</summary>
    public static GameObject Game(bool keepPrefs = false)
    {
        Host.Reset(keepPrefs);
        var main = Boot.Start();
        Host.Frame(0.1f);
        return main;
    }

    /// <summary>What the game prints to the console while run runs.</summary>
    public static string Log(Action run)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { run(); } finally { Console.SetOut(console); }
        return log.ToString();
    }
}
