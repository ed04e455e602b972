using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void ScriptedRunWaitsShowsAndQuits()
    {
        string printed = Host("wait 1\nshow\nquit\nwait 5\n");

        Assert.Equal(1f, Time.time, 3);
        Assert.DoesNotContain("unknown command", printed);
    }
}
