using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// Loads the remote configuration XML: downloads it with PMConfigDownloader, keeps a copy in the local
/// config folder and reads that copy when the server can't be reached. Each element of the root is one
/// parameter named by its "key" attribute; the element's name is its PMXmlValueType
/// (standard, sequence, more_games, valvitix_prompt).
/// </summary>
public class XmlLoader : MonoBehaviour
{
    public event XmlLoadDelegate XmlLoadedEvent;
    public event XmlLoadFailDelegate XmlLoadFailEvent;

    private PMConfigDownloader downloader;

    public void Init()
    {
        downloader = gameObject.AddComponent<PMConfigDownloader>();
        downloader.ConfigDownloadedEvent += OnConfigDownloaded;
        downloader.ConfigDownloadFailedEvent += OnConfigDownloadFailed;
    }

    /// <summary>The folder of the local configs, without a separator at the end.</summary>
    public static string GetXmlDirectoryPath()
    {
        return PMUtils.PersistentDataPath + PMUtils.DirSeparator + "PMLocalConfigs";
    }

    public void LoadXml(string url)
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} XmlLoader loading " + url, this);
        downloader.DownloadConfig(url);
    }

    static string FileName(string url)
    {
        return url.Substring(url.LastIndexOf('/') + 1);
    }

    void OnConfigDownloaded(string url, XmlDocument doc)
    {
        downloader.SaveConfigToFile(FileName(url), doc.OuterXml);
        OnXmlLoaded(Parse(doc));
    }

    void OnConfigDownloadFailed(string url, string errorMessage)
    {
        Debug.LogWarning("{PM} XmlLoader: " + errorMessage);
        XmlDocument cached = downloader.LoadConfigFromFile(FileName(url));
        if (cached != null)
        {
            if (PMLogger.DEBUG)
                PMLogger.Log("{PM} XmlLoader takes the saved config of " + url, this);
            OnXmlLoaded(Parse(cached));
        }
        else if (XmlLoadFailEvent != null)
        {
            XmlLoadFailEvent(url);
        }
    }

    void OnXmlLoaded(Dictionary<string, PMXmlValue> xmlParams)
    {
        if (XmlLoadedEvent != null)
            XmlLoadedEvent(xmlParams);
    }

    static Dictionary<string, PMXmlValue> Parse(XmlDocument doc)
    {
        Dictionary<string, PMXmlValue> xmlParams = new Dictionary<string, PMXmlValue>();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            string key = node.GetAttribute("key");
            if (node.NodeType != XmlNodeType.Element || key == null)
                continue;
            PMXmlValue value;
            switch (node.Name)
            {
                case "more_games": value = new MoreGamesXmlValue(); break;
                case "valvitix_prompt": value = new ValvitixPromptXmlValue(); break;
                default: value = new StandardXmlValue(); break;
            }
            value.Parse(node);
            xmlParams[key] = value;
        }
        return xmlParams;
    }
}
