// Stand-in for the game's server: small helpers for reading the JSON values the app sends.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Json
	{
		/// <summary>
		/// A string value as is, any other value as its JSON text; null gives null.
		/// </summary>
		public static string Text(JsonNode node)
		{
			if (node == null)
			{
				return null;
			}
			if (node.GetValueKind() == JsonValueKind.String)
			{
				return node.GetValue<string>();
			}
			return node.ToJsonString();
		}

		/// <summary>
		/// A whole number sent as a number or as a numeric string; anything else gives def.
		/// </summary>
		public static int Int(JsonNode node, int def)
		{
			string text = Text(node);
			double value;
			if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return (int)value;
			}
			return def;
		}

		/// <summary>
		/// A number sent as a number or as a numeric string; anything else gives def.
		/// </summary>
		public static double Number(JsonNode node, double def)
		{
			string text = Text(node);
			double value;
			if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return def;
		}
	}
}
