// Stand-in for the MiniJSON plug-in: hands (de)serialisation on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Integers come back as long, other numbers as double, objects as Dictionary&lt;string, object&gt;,
        /// arrays as List&lt;object&gt;. Text that does not parse gives null.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }

            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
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
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = ToObject(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object obj)
        {
            if (obj == null)
            {
                writer.WriteNullValue();
            }
            else if (obj is string)
            {
                writer.WriteStringValue((string)obj);
            }
            else if (obj is bool)
            {
                writer.WriteBooleanValue((bool)obj);
            }
            else if (obj is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)obj)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (obj is IList)
            {
                writer.WriteStartArray();
                foreach (object item in (IList)obj)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (obj is float)
            {
                writer.WriteNumberValue((float)obj);
            }
            else if (obj is double || obj is decimal)
            {
                writer.WriteNumberValue(Convert.ToDouble(obj));
            }
            else if (obj is Enum || obj is sbyte || obj is byte || obj is short || obj is ushort || obj is int || obj is uint || obj is long)
            {
                // This stub writes an enum as its number, whereas MiniJSON itself matches an enum
                // to none of its number types and writes the enum's name as a string.
                writer.WriteNumberValue(Convert.ToInt64(obj));
            }
            else if (obj is ulong)
            {
                writer.WriteNumberValue((ulong)obj);
            }
            else
            {
                writer.WriteStringValue(obj.ToString());
            }
        }
    }
}
