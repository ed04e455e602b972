// The game's in-app store, as a scene of the game holds it: once the PluginManager is ready it starts the
// in-apps (InitInapps: REMOVE_ADS and the line skins' DL_LineSkin1 to 7; their store ids are in the shipped
// settings) and then shows the price of REMOVE_ADS; BuyButton buys it, RateButton opens the game's page in
// the store. StoreStatus tells what the store answered (see `show`).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameScene
{
    public const string StoreInapp = "REMOVE_ADS";

    static partial void BuildStore()
    {
        Transform store = new GameObject("Store").transform;
        Text status = StoreText("StoreStatus", store, "");
        Text price = StoreText("InappPrice", store, "");
        StoreButton("BuyButton", store, "Remove ads", () => PluginManager.BuyInapp(StoreInapp));
        StoreButton("RateButton", store, "Rate us", () => PluginManager.DisplayAppInStore(PluginManager.GetLocalParameter("appId")));

        PluginManager.PluginManagerIsReadyEvent += () => PluginManager.InitInapps(new[] { StoreInapp, "DL_LineSkin1", "DL_LineSkin2", "DL_LineSkin3", "DL_LineSkin4", "DL_LineSkin5", "DL_LineSkin6", "DL_LineSkin7" });
        PluginManager.InitInappsSuccessfullEvent += () =>
        {
            status.text = "in-apps ready";
            price.text = PluginManager.GetInappFormattedPrice(StoreInapp);
        };
        PluginManager.InitInappsFailEvent += () => status.text = "in-apps failed";
        PluginManager.PurchaseInappSucesfullEvent += key => status.text = "bought " + key;
        PluginManager.PurchaseInappFailEvent += key => status.text = "purchase failed " + key;
    }

    static Text StoreText(string name, Transform parent, string text)
    {
        Text label = new GameObject(name, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.transform.SetParent(parent, false);
        label.text = text;
        return label;
    }

    static void StoreButton(string name, Transform parent, string text, UnityAction onClick)
    {
        GameObject button = new GameObject(name, typeof(RectTransform), typeof(Button));
        button.transform.SetParent(parent, false);
        button.GetComponent<Button>().onClick.AddListener(onClick);
        StoreText(name + "Label", button.transform, text);
    }
}
