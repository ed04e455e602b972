// Stand-in for the BelteVia (renamed NativeX) Unity plugin's stored rewards (BelteVia.UnityPlugin.BelteViaRewardData): a list of rewards kept as the SDK's JSON. Part of stubs/, see README.md.
using System.Collections.Generic;
using System.Text.Json;

namespace BelteVia.UnityPlugin
{
    public class BelteViaRewardData
    {
        readonly List<string> rewards = new List<string>(); // each reward as its JSON object

        public BelteViaRewardData() { }

        public BelteViaRewardData(BelteViaRewardData other) { rewards.AddRange(other.rewards); }

        public int Count { get { return rewards.Count; } }

        public void Clear() { rewards.Clear(); }

        /// <summary>Reads rewards from JSON (an array of rewards or one reward); an empty string gives none.</summary>
        public static BelteViaRewardData Deserialize(string json)
        {
            BelteViaRewardData data = new BelteViaRewardData();
            if (string.IsNullOrEmpty(json)) return data;
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                if (document.RootElement.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement reward in document.RootElement.EnumerateArray()) data.rewards.Add(reward.GetRawText());
                }
                else
                {
                    data.rewards.Add(document.RootElement.GetRawText());
                }
            }
            return data;
        }

        public static string Serialize(BelteViaRewardData data) { return "[" + string.Join(",", data.rewards) + "]"; }

        public static BelteViaRewardData operator +(BelteViaRewardData a, BelteViaRewardData b)
        {
            BelteViaRewardData sum = new BelteViaRewardData(a);
            sum.rewards.AddRange(b.rewards);
            return sum;
        }
    }
}
