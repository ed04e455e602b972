// Stand-in for MiniJSON (the public-domain JSON reader/writer bundled with Unity plugins); the parsing and writing
// are done by the Newtonsoft.Json package. Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    JToken token = JToken.ReadFrom(reader);
                    while (reader.Read())
                    {
                        if (reader.TokenType != JsonToken.Comment) return null;
                    }
                    return Read(token);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                Write(writer, obj);
            }
            return text.ToString();
        }

        static object Read(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> table = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        table[property.Name] = Read(property.Value);
                    }
                    return table;
                case JTokenType.Array:
                    List<object> array = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        array.Add(Read(item));
                    }
                    return array;
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Integer:
                    object value = ((JValue)token).Value;
                    return value is long ? value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case JTokenType.Float:
                    return (double)token;
                case JTokenType.Boolean:
                    return (bool)token;
                default:
                    return null;
            }
        }

        static void Write(JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else if (value is string || value is char)
            {
                writer.WriteValue(value.ToString());
            }
            else if (value is bool)
            {
                writer.WriteValue((bool)value);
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
            else if (value is float || value is double || value is decimal)
            {
                writer.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
            {
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                writer.WriteValue(value.ToString());
            }
        }
    }
}
