// The Amazon route: the host built as README builds it (-p:Amazon=true, into folders of its own), loaded into
// this process beside the normal build in a load context of its own (its PluginManager is the one compiled with
// UNITY_AMAZON), booted as the host boots it in a fresh data folder and driven with the host's commands. Only
// these tests' own calls make the Appstore stand-in sell or pay.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

public sealed class AmazonBuild : AssemblyLoadContext
{
    readonly string folder;
    readonly Assembly host;

    public AmazonBuild() : base("Amazon build")
    {
        DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory); // tests/bin/<configuration>/<framework>/
        string configuration = output.Parent.Name;
        string root = output.Parent.Parent.Parent.Parent.FullName;
        ProcessStartInfo command = new ProcessStartInfo("dotnet", "build host/Host.csproj -p:Amazon=true -nologo -v:q -c " + configuration)
        {
            WorkingDirectory = root,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        using (Process build = Process.Start(command))
        {
            string log = build.StandardOutput.ReadToEnd();
            build.WaitForExit();
            Assert.True(build.ExitCode == 0, log);
        }
        folder = Path.Combine(root, "host", "bin", "amazon", configuration, output.Name);
        host = LoadFromAssemblyPath(Path.Combine(folder, "Host.dll"));
    }

    protected override Assembly Load(AssemblyName name)
    {
        string file = Path.Combine(folder, name.Name + ".dll");
        return File.Exists(file) ? LoadFromAssemblyPath(file) : null;
    }

    Type TypeOf(string name)
    {
        return Assemblies.Select(a => a.GetType(name)).First(t => t != null);
    }

    /// <summary>A static method of the Amazon build, chosen by its name and its arguments' types.</summary>
    public object Call(string type, string method, params object[] args)
    {
        return TypeOf(type).GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
    }

    /// <summary>What the Amazon build printed while doing that.</summary>
    public string Printed(Action action)
    {
        return GameTest.Printed(action);
    }

    /// <summary>Boots the Amazon build as the host does, in a fresh data folder; gives what it printed.</summary>
    public string Boot()
    {
        string data = Path.Combine(Path.GetTempPath(), "dl-tests", Guid.NewGuid().ToString("N"));
        return Printed(() => host.GetType("Program").GetMethod("Boot").Invoke(null, new object[] { data }));
    }

    /// <summary>Runs host commands, one a line, and gives back what they printed.</summary>
    public string Host(string commands)
    {
        return Printed(() => host.GetType("Program").GetMethod("Run").Invoke(null, new object[] { new StringReader(commands), Console.Out }));
    }

    /// <summary>The Appstore stand-in of this start of the app.</summary>
    public dynamic Appstore { get { return TypeOf("SA_AmazonBillingManager").GetProperty("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null); } }

    public bool PayForTests { set { TypeOf("SA_AmazonBillingManager").GetField("PayForTests").SetValue(null, value); } }

    public dynamic New(string type) { return Activator.CreateInstance(TypeOf(type)); }
}

public class AmazonTests : IClassFixture<AmazonBuild>
{
    const string Inapp = "REMOVE_ADS";
    const string Sku = "com.example.dancingline.removeads";

    readonly AmazonBuild amazon;
    readonly string booted;

    public AmazonTests(AmazonBuild amazon)
    {
        this.amazon = amazon;
        booted = amazon.Boot();
    }

    bool IsInappBought() { return (bool)amazon.Call("PluginManager", "IsInappBought", Inapp); }

    [Fact]
    public void BootsTheAmazonManagerWhichStartsTheInappsAtTheAppstore()
    {
        Assert.Contains("UNITY_AMAZON ON", booted);

        string printed = amazon.Host("wait 2\nshow");

        Assert.Contains("[Amazon] Initialize(" + Sku + ", com.example.dancingline.lineskin1", printed);
        Assert.Contains("StoreStatus: \"in-apps ready\"", printed);
        Assert.DoesNotContain("[GoogleIAB] queryInventory", printed);
    }

    [Fact]
    public void PricesAreTheAppstoresOnes()
    {
        Assert.Contains("InappPrice: \"$2.99\"", amazon.Host("wait 2\nshow")); // the Appstore's catalogue
        Assert.Equal("2.99 USD", amazon.Call("PluginManager", "GetInappPriceWithoutSpecialCharacters", Inapp));
    }

    [Fact]
    public void BuyingFailsUnpaidAndUnlocksWhenPaidOnlyForTheSettingsInapps()
    {
        amazon.Host("wait 2");
        Assert.DoesNotContain("[Amazon] Purchase", amazon.Printed(() => amazon.Call("PluginManager", "BuyInapp", "NO_SUCH_INAPP")));

        string printed = amazon.Host("click BuyButton\nwait 1\nshow");
        Assert.Contains("[Amazon] Purchase(" + Sku + "): not paid", printed);
        Assert.Contains("StoreStatus: \"purchase failed \"", printed);
        Assert.False(IsInappBought());

        amazon.PayForTests = true;
        try
        {
            Assert.Contains("StoreStatus: \"bought " + Inapp + "\"", amazon.Host("click BuyButton\nwait 1\nshow"));
        }
        finally { amazon.PayForTests = false; }
        Assert.True(IsInappBought());

        Assert.DoesNotContain("[GoogleIAB]", amazon.Printed(() => amazon.Call("PluginManager", "ConsumeInapp", Inapp)));
        Assert.False(IsInappBought());
    }

    [Fact]
    public void TheAppstoresEntitledPurchasesComeBackWhenTheInappsStart()
    {
        dynamic receipt = amazon.New("SA_AmazonReceipt");
        receipt.Sku = Sku;
        receipt.ReceiptId = "bought-on-another-device";
        receipt.ProductType = "ENTITLED";
        amazon.Appstore.listReceipts.Add(receipt);

        Assert.Contains("StoreStatus: \"bought " + Inapp + "\"", amazon.Host("wait 2\nshow"));
        Assert.True(IsInappBought());
    }

    [Fact]
    public void StoreLinksGoToTheAppstore()
    {
        Assert.Contains("[Application] OpenURL amzn://apps/android?p=com.example.dancingline", amazon.Host("wait 2\nclick RateButton"));
        Assert.Equal("amzn://apps/android?p=com.example.dancingline", amazon.Call("PluginManager", "GetAppLink"));
    }
}
