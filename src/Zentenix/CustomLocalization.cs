using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// The game's text table: tab-separated files whose first row names the columns ("KEY", then
	/// one column per language, e.g. "japanese") and whose other rows hold a key and its text in
	/// each language. Get returns the text in the current language.
	/// </summary>
	public static class CustomLocalization
	{
		private static readonly List<string> languages = new List<string>();
		private static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>();
		private static string currentLanguage;

		/// <summary>
		/// Language whose column Get reads; while no loaded file has that column, the first
		/// language column is read.
		/// </summary>
		public static string language
		{
			get { return currentLanguage ?? (languages.Count > 0 ? languages[0] : null); }
			set { currentLanguage = value; }
		}

		/// <summary>
		/// Reads one table. With merge, its rows are added to the loaded ones (a key loaded again
		/// takes the new text); without it, the loaded rows are dropped first.
		/// </summary>
		public static bool LoadTSV(TextAsset asset, bool merge)
		{
			if (asset == null) return false;
			return LoadTSV(asset.text, merge);
		}

		public static bool LoadTSV(string text, bool merge)
		{
			if (string.IsNullOrEmpty(text)) return false;
			if (!merge)
			{
				table.Clear();
				languages.Clear();
			}

			string[] lines = text.TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n');
			string[] header = lines[0].TrimEnd('\r').Split('\t');
			if (header.Length < 2) return false;

			// Column of each language in the shared table, in the order of this file's columns.
			int[] columns = new int[header.Length];
			for (int c = 1; c < header.Length; c++)
			{
				string name = header[c].Trim();
				int index = languages.IndexOf(name);
				if (index < 0)
				{
					languages.Add(name);
					index = languages.Count - 1;
				}
				columns[c] = index;
			}

			for (int l = 1; l < lines.Length; l++)
			{
				string[] fields = lines[l].TrimEnd('\r').Split('\t');
				string key = fields[0].Trim();
				if (key.Length == 0) continue;

				string[] values;
				if (!table.TryGetValue(key, out values) || values.Length < languages.Count)
				{
					string[] grown = new string[languages.Count];
					if (values != null) Array.Copy(values, grown, values.Length);
					values = grown;
					table[key] = values;
				}
				for (int c = 1; c < header.Length && c < fields.Length; c++)
				{
					// A written "\n" in the file stands for a line break.
					values[columns[c]] = fields[c].Replace("\\n", "\n");
				}
			}
			return true;
		}

		/// <summary>Text of the key in the current language; an empty string when there is none.</summary>
		public static string Get(string key)
		{
			string[] values;
			if (key == null || !table.TryGetValue(key, out values)) return string.Empty;
			int index = currentLanguage != null ? languages.IndexOf(currentLanguage) : -1;
			if (index < 0) index = 0;
			if (index >= values.Length || values[index] == null) return string.Empty;
			return values[index];
		}
	}
}
