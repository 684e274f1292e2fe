// Stands in for MiniJSON (Json.Deserialize / Json.Serialize), built on System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        // Objects -> Dictionary<string, object>, arrays -> List<object>, numbers -> long or double,
        // true/false -> bool, null -> null. Invalid text -> null.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                // Text nested deeper than 64 levels also gives null here, while MiniJSON has no
                // such limit.
                using (var doc = JsonDocument.Parse(json))
                    return Read(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = Read(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var v in e.EnumerateArray()) l.Add(Read(v));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        // IDictionary -> object, IList -> array, numbers as numbers, bool, null; anything else as its ToString() text.
        public static string Serialize(object obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(w, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case IDictionary d:
                    w.WriteStartObject();
                    foreach (DictionaryEntry de in d)
                    {
                        w.WritePropertyName(de.Key.ToString());
                        Write(w, de.Value);
                    }
                    w.WriteEndObject();
                    break;
                case IList l:
                    w.WriteStartArray();
                    foreach (var x in l) Write(w, x);
                    w.WriteEndArray();
                    break;
                case char c: w.WriteStringValue(c.ToString()); break;
                case ulong u: w.WriteNumberValue(u); break;
                case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(v)); break;
                case float f when float.IsFinite(f): w.WriteNumberValue(f); break;
                case double x when double.IsFinite(x): w.WriteNumberValue(x); break;
                case decimal m: w.WriteNumberValue(m); break;
                default: w.WriteStringValue(v.ToString()); break;
            }
        }
    }
}
