using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using LitJson;

namespace Zentenix
{
	/// <summary>
	/// The game's JSON helper on top of LitJson: protocol objects to and from JSON text, readable
	/// logging of escaped text, and single values read from small setting files.
	/// Callers in namespace Zentenix reach this class before UnityEngine.JsonUtility.
	/// </summary>
	public static class JsonUtility
	{
		private static readonly Regex encodedNonAscii = new Regex(@"\\u(?<Value>[a-fA-F0-9]{4})");

		public static string ToJson(object obj)
		{
			return JsonMapper.ToJson(obj);
		}

		public static T ToObject<T>(string json)
		{
			return JsonMapper.ToObject<T>(json);
		}

		/// <summary>
		/// ToJson writes every non-ASCII character as \uXXXX; this turns them back into the
		/// characters so Japanese text can be read in the output.
		/// </summary>
		public static string DecodeEncodedNonAsciiCharacters(string value)
		{
			return encodedNonAscii.Replace(value, m =>
				((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
		}

		/// <summary>
		/// Reads the whole JSON object from the reader and returns one top-level value as text, or
		/// null when the key is missing or null.
		/// </summary>
		public static string GetKeyValue(TextReader reader, string key)
		{
			JsonData data = JsonMapper.ToObject(reader.ReadToEnd());
			if (!data.IsObject || !data.ContainsKey(key) || data[key] == null)
			{
				return null;
			}
			JsonData value = data[key];
			return value.IsString ? (string)value : value.ToJson();
		}
	}
}
