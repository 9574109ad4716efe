// Stand-in of BestHTTP's JSON decoder (BestHTTP.JSON.Json): it hands the text on to
// Newtonsoft.Json and returns the same shapes as the original: Dictionary<string, object> for an
// object, List<object> for an array, double for a number, string, bool or null.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BestHTTP.JSON
{
	public static class Json
	{
		public static object Decode(string json)
		{
			bool lSuccess = true;
			return Decode(json, ref lSuccess);
		}

		/// <summary>The decoded value; success is false (and the value null) for text that is not JSON.</summary>
		public static object Decode(string json, ref bool success)
		{
			try
			{
				success = true;
				return ToPlain(JToken.Parse(json));
			}
			catch (System.Exception)
			{
				success = false;
				return null;
			}
		}

		private static object ToPlain(JToken aToken)
		{
			switch (aToken.Type)
			{
				case JTokenType.Object:
					return ((JObject)aToken).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
				case JTokenType.Array:
					return aToken.Select(ToPlain).ToList();
				case JTokenType.Integer:
				case JTokenType.Float:
					return aToken.Value<double>();
				case JTokenType.Boolean:
					return aToken.Value<bool>();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return aToken.ToString();
			}
		}
	}
}
