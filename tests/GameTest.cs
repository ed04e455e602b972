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
