// Stand-in for MiniJSON (the public-domain JSON reader/writer bundled with Unity plugins); the parsing is done by System.Text.Json. Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    /// <summary>
    /// Deserialize gives MiniJSON's values: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long (a number
    /// without a fraction or exponent that fits), double, bool or null; null for null input or text that is not JSON.
    /// Serialize writes dictionaries, lists, strings, numbers, booleans and null; any other value as its ToString().
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return Read(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> table = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        table[property.Name] = Read(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    List<object> array = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(Read(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    string text = element.GetRawText();
                    long integer;
                    if (text.IndexOfAny(new[] { '.', 'e', 'E' }) == -1 && element.TryGetInt64(out integer))
                    {
                        return integer;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string || value is char)
            {
                writer.WriteStringValue(value.ToString());
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IList)
            {
                writer.WriteStartArray();
                foreach (object item in (IList)value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (value is float)
            {
                writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture), true);
            }
            else if (value is double || value is decimal)
            {
                writer.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture), true);
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
            {
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture), true);
            }
            else
            {
                writer.WriteStringValue(value.ToString());
            }
        }
    }
}
