// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): plain .NET code so the client runs without the engine.
// A real store kept in the file PlayerPrefs.txt in Application.persistentDataPath ($ZENTENIX_DATA if set).
// Changes are written by Save() and when the process ends; the file is read again when that folder changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		/// <summary>
		/// Unity keeps player prefs in the registry on Windows and in its own preference file on
		/// other platforms; this stub instead keeps them in one tab-separated text file in
		/// persistentDataPath, and reads that file again whenever that folder changes.
		/// </summary>
		const string FileName = "PlayerPrefs.txt";

		enum Kind { Int = 'i', Float = 'f', String = 's' }

		struct Entry
		{
			public Kind kind;
			public string value;
		}

		static readonly object s_Lock = new object();
		static Dictionary<string, Entry> s_Entries;
		static string s_Folder;
		static bool s_Dirty;
		static bool s_ExitHooked;

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			if (TryGet(key, Kind.Int, out value))
			{
				return int.Parse(value, CultureInfo.InvariantCulture);
			}
			return defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			if (TryGet(key, Kind.Float, out value))
			{
				return float.Parse(value, CultureInfo.InvariantCulture);
			}
			return defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			if (TryGet(key, Kind.String, out value))
			{
				return value;
			}
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, Kind.Int, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, Kind.Float, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, Kind.String, value ?? string.Empty);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (Store().Remove(key))
				{
					s_Dirty = true;
				}
			}
		}

		/// <summary>Writes the keys to the file.</summary>
		public static void Save()
		{
			lock (s_Lock)
			{
				Store();
				if (s_Dirty)
				{
					Write();
				}
			}
		}

		static bool TryGet(string key, Kind kind, out string value)
		{
			lock (s_Lock)
			{
				Entry entry;
				if (Store().TryGetValue(key, out entry) && entry.kind == kind)
				{
					value = entry.value;
					return true;
				}
			}
			value = null;
			return false;
		}

		static void Set(string key, Kind kind, string value)
		{
			lock (s_Lock)
			{
				Store()[key] = new Entry { kind = kind, value = value };
				s_Dirty = true;
			}
		}

		/// <summary>The keys of the current folder; read from its file when first used or when the folder changed.</summary>
		static Dictionary<string, Entry> Store()
		{
			string folder = Application.persistentDataPath;
			if (s_Entries != null && folder == s_Folder)
			{
				return s_Entries;
			}
			if (s_Entries != null && s_Dirty)
			{
				Write();
			}
			s_Folder = folder;
			s_Entries = Read(Path.Combine(folder, FileName));
			s_Dirty = false;
			if (!s_ExitHooked)
			{
				s_ExitHooked = true;
				// Unity writes changed prefs when the application quits. This stub writes them
				// only in Save or when the .NET process exits, and this stub's Application.Quit
				// does not end the process, so it does not trigger a write.
				AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
			}
			return s_Entries;
		}

		static Dictionary<string, Entry> Read(string path)
		{
			var entries = new Dictionary<string, Entry>();
			if (!File.Exists(path))
			{
				return entries;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1)
				{
					continue;
				}
				entries[Unescape(parts[1])] = new Entry { kind = (Kind)parts[0][0], value = Unescape(parts[2]) };
			}
			return entries;
		}

		static void Write()
		{
			var text = new StringBuilder();
			foreach (var pair in s_Entries)
			{
				text.Append((char)pair.Value.kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.value)).Append('\n');
			}
			Directory.CreateDirectory(s_Folder);
			string path = Path.Combine(s_Folder, FileName);
			string temp = path + ".tmp";
			File.WriteAllText(temp, text.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
			s_Dirty = false;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
			{
				return s;
			}
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
