// Test host: starts the game the way the example does, on a fresh engine.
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
}
