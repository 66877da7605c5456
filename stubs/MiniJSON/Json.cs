// Stand-in for MiniJSON (Calvin Rien): Json.Serialize/Deserialize, with the parsing and writing handed to System.Text.Json.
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
	public static class Json
	{
		/// <summary>
		/// Parses JSON text. Objects come back as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;,
		/// whole numbers as int when they fit (else long), other numbers as double, then string, bool and null.
		/// Returns null when the text is null or not valid JSON.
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
					int i;
					if (e.TryGetInt32(out i))
					{
						return i;
					}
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

		/// <summary>
		/// Writes dictionaries (keys by ToString), lists and collections, strings, bools, numbers (invariant,
		/// round-trip), enums as numbers and null; any other object is written as its ToString() string.
		/// </summary>
		public static string Serialize(object obj)
		{
			JsonWriterOptions options = new JsonWriterOptions();
			options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static void Write(Utf8JsonWriter w, object value)
		{
			if (value == null)
			{
				w.WriteNullValue();
			}
			else if (value is string)
			{
				w.WriteStringValue((string)value);
			}
			else if (value is bool)
			{
				w.WriteBooleanValue((bool)value);
			}
			else if (value is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (value is ICollection)
			{
				w.WriteStartArray();
				foreach (object item in (ICollection)value)
				{
					Write(w, item);
				}
				w.WriteEndArray();
			}
			else if (value is Enum)
			{
				if (Enum.GetUnderlyingType(value.GetType()) == typeof(ulong))
				{
					w.WriteNumberValue(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
				}
				else
				{
					w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
				}
			}
			else if (value is float)
			{
				WriteFloating(w, (float)value, true);
			}
			else if (value is double)
			{
				WriteFloating(w, (double)value, false);
			}
			else if (value is decimal)
			{
				w.WriteNumberValue((decimal)value);
			}
			else if (value is ulong)
			{
				w.WriteNumberValue((ulong)value);
			}
			else if (value is int || value is uint || value is long || value is short || value is ushort
				|| value is sbyte || value is byte)
			{
				w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			else
			{
				w.WriteStringValue(value.ToString());
			}
		}

		// JSON has no NaN or infinities: those are written as null.
		private static void WriteFloating(Utf8JsonWriter w, double d, bool single)
		{
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				w.WriteNullValue();
			}
			else if (single)
			{
				w.WriteNumberValue((float)d);
			}
			else
			{
				w.WriteNumberValue(d);
			}
		}
	}
}
