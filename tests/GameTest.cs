// What every test starts from: the program booted as the host boots it, in a fresh data folder.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "dl-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Program.Boot(DataPath);
    }

    /// <summary>Runs frames until the condition holds (at most that much simulated time).</summary>
    protected static void RunUntil(Func<bool> condition, float maxSeconds = 10f)
    {
        for (float t = 0f; t < maxSeconds && !condition(); t += UnityEngine.Engine.Step) UnityEngine.Engine.Frame();
        Assert.True(condition(), "the condition did not come true in " + maxSeconds + " s");
    }

    /// <summary>Boots and waits until the PluginManager has its configuration.</summary>
    protected static void WaitForPluginManager()
    {
        RunUntil(() => PluginManager.IsPluginManagerReady);
    }

    /// <summary>Boots again with the servers' remote config edited until the PluginManager has it (then the shipped one is back).</summary>
    protected void BootWithConfig(Func<string, string> edit)
    {
        string config = Path.Combine(Servers.LocalServer.DataFolder, "configs", "androidpluginmanager"), shipped = File.ReadAllText(config);
        File.WriteAllText(config, edit(shipped));
        try
        {
            Program.Boot(DataPath);
            WaitForPluginManager();
        }
        finally
        {
            File.WriteAllText(config, shipped);
        }
    }

    /// <summary>What an action prints.</summary>
    internal static string Printed(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Runs host commands, one a line, and gives back what they printed.</summary>
    protected string Host(string commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Program.Run(new StringReader(commands), output); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
