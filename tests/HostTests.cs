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

    [Fact]
    public void SendTakesTheOverloadOfItsArgumentAndABadSendIsLoggedAndTheProgramGoesOn()
    {
        string printed = Host("wait 1\nsend Badge Play 0.9\nwait 0.2\nshow\nsend LineCustomizationController SetType Bogus\nsend AndroidPluginManager CheckThatAppsAreInstalled\nsend Badge Play\nshow");

        Assert.Contains("AnimStatus: \"Badge animation finished at scale 1\"", printed);
        Assert.Contains("Failed to call function SetType of class LineCustomizationController", printed);
        Assert.Contains("NullReferenceException", printed);
        Assert.Equal(3, printed.Split("AnimStatus: ").Length);
    }
}
