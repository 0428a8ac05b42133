// Stand-in for the Unity engine (UnityEngine.Resources, ResourceRequest, TextAsset): plain .NET code so the client
// runs without the engine. Text assets come from the data files that ship with the main code:
//   <Resources folder>/<path>.txt|.tsv|.csv|.bytes|.json
// where the Resources folder is $ZENTENIX_RESOURCES if set, else Resources/ beside Zentenix.csproj (found by
// walking up from the program's folder, else from the folder this file was compiled from). Art, prefabs and
// scriptable objects are not part of this build: null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];
		string m_Text;

		/// <summary>A text asset made in code (the engine's TextAsset(string)), for a bundle that AssetBundle.Build makes.</summary>
		public TextAsset(string text) : this(string.Empty, System.Text.Encoding.UTF8.GetBytes(text))
		{
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		/// <summary>The bytes read as UTF-8 (a byte order mark is dropped).</summary>
		public string text
		{
			get
			{
				if (m_Text == null)
				{
					int start = (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF) ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
				}
				return m_Text;
			}
		}

	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset
		{
			get { return m_Asset; }
		}
	}

	public sealed class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".tsv", ".csv", ".bytes", ".json" };
		static readonly Dictionary<string, TextAsset> s_Loaded = new Dictionary<string, TextAsset>();
		static string s_Root;
		static string s_RootFrom;

		/// <summary>The Resources folder text assets are read from.</summary>
		internal static string Root
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("ZENTENIX_RESOURCES");
				if (s_Root == null || env != s_RootFrom)
				{
					s_RootFrom = env;
					s_Root = FindRoot(env);
					lock (s_Loaded)
					{
						s_Loaded.Clear();
					}
				}
				return s_Root;
			}
		}

		/// <summary>The folder holding the Resources folder (Application.dataPath).</summary>
		internal static string DataRoot
		{
			get { return Path.GetDirectoryName(Root).Replace('\\', '/'); }
		}

		/// <summary>$ZENTENIX_RESOURCES; else Resources/ beside the Zentenix.csproj found above the program's folder, or
		/// else above the folder this file was compiled from (builds that put the program elsewhere); else Resources/
		/// in the program's folder.</summary>
		static string FindRoot(string env)
		{
			if (!string.IsNullOrEmpty(env))
			{
				return Path.GetFullPath(env).Replace('\\', '/').TrimEnd('/');
			}
			string project = FindProjectFolder(AppContext.BaseDirectory) ?? FindProjectFolder(SourceFolder());
			string root = project != null ? Path.Combine(project, "Resources") : Path.Combine(AppContext.BaseDirectory, "Resources");
			return root.Replace('\\', '/');
		}

		static string FindProjectFolder(string start)
		{
			if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
			{
				return null;
			}
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				if (File.Exists(Path.Combine(dir.FullName, "Zentenix.csproj")))
				{
					return dir.FullName;
				}
			}
			return null;
		}

		static string SourceFolder([CallerFilePath] string sourceFile = "")
		{
			return string.IsNullOrEmpty(sourceFile) ? null : Path.GetDirectoryName(sourceFile);
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			return LoadText(path);
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest();
			return DeferredOperations.Start(request, () => request.m_Asset = Load(path, type));
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return LoadAsync(path, typeof(T));
		}

		/// <summary>Nothing is held that could be unloaded: the operation is done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return DeferredOperations.Done(new AsyncOperation());
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			if (assetToUnload is TextAsset)
			{
				lock (s_Loaded)
				{
					foreach (var pair in s_Loaded)
					{
						if (pair.Value == assetToUnload)
						{
							s_Loaded.Remove(pair.Key);
							break;
						}
					}
				}
			}
		}

		/// <summary>All live objects of the type (assets other than loaded text assets are not part of this build).</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			var found = new List<T>(Object.FindObjectsOfType<T>());
			lock (s_Loaded)
			{
				foreach (var asset in s_Loaded.Values)
				{
					T t = asset as T;
					if (t != null && !found.Contains(t))
					{
						found.Add(t);
					}
				}
			}
			return found.ToArray();
		}

		static TextAsset LoadText(string path)
		{
			string root = Root;
			string key = path.Replace('\\', '/').Trim('/');
			lock (s_Loaded)
			{
				TextAsset loaded;
				if (s_Loaded.TryGetValue(key, out loaded))
				{
					return loaded;
				}
				foreach (string ext in TextExtensions)
				{
					string file = Path.Combine(root, key + ext);
					if (File.Exists(file))
					{
						loaded = new TextAsset(Path.GetFileName(key), File.ReadAllBytes(file));
						s_Loaded[key] = loaded;
						return loaded;
					}
				}
			}
			return null;
		}
	}
}
