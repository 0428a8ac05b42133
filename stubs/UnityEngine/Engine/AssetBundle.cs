// Stand-in for the Unity engine (UnityEngine.AssetBundle, AssetBundleCreateRequest, AssetBundleManifest, Hash128,
// Caching): plain .NET code so the client runs without the engine. No asset bundles ship with this build. Build
// stands in for the editor's bundle build: it gives the bytes a file host serves for a bundle holding the objects
// given, and a download of those bytes reads as that bundle. Any other bundle that was downloaded is a blank one
// that holds no assets, except that its AssetBundleManifest reads as a blank manifest (no bundles, no dependencies);
// loads from files or memory give no bundle; the cache holds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Hash128
	{
	}

	public class AssetBundle : Object
	{
		static readonly Dictionary<string, Object[]> s_Built = new Dictionary<string, Object[]>();

		Object[] m_Assets = new Object[0];

		/// <summary>The bytes of a bundle holding these assets (the first is its main asset), as a file host serves them.</summary>
		public static byte[] Build(params Object[] assets)
		{
			byte[] bytes = Guid.NewGuid().ToByteArray();
			lock (s_Built)
			{
				s_Built[Convert.ToBase64String(bytes)] = assets;
			}
			return bytes;
		}

		/// <summary>The bundle that downloaded bytes hold: a built one, else a blank one.</summary>
		internal static AssetBundle FromBytes(byte[] bytes)
		{
			var bundle = new AssetBundle();
			lock (s_Built)
			{
				Object[] assets;
				if (s_Built.TryGetValue(Convert.ToBase64String(bytes), out assets))
				{
					bundle.m_Assets = assets;
				}
			}
			return bundle;
		}

		/// <summary>Asset bundles are not part of this build: there is no bundle at any path.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			return null;
		}

		/// <summary>Completes on a later frame with no bundle.</summary>
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			return DeferredOperations.Start(new AssetBundleCreateRequest(), null);
		}

		public Object mainAsset
		{
			get { return m_Assets.Length > 0 ? m_Assets[0] : null; }
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return Find(name, typeof(T)) as T;
		}

		/// <summary>Completes on a later frame with the asset (a blank manifest when a manifest the bundle lacks is asked for).</summary>
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return DeferredOperations.Start(new AssetBundleRequest { m_Asset = Find(name, type) }, null);
		}

		/// <summary>The asset of that name and kind (names match without case, as the engine's do); else a blank manifest, when one is asked for.</summary>
		Object Find(string name, Type type)
		{
			foreach (Object asset in m_Assets)
			{
				if (type.IsInstanceOfType(asset) && string.Equals(asset.name, name, StringComparison.OrdinalIgnoreCase))
				{
					return asset;
				}
			}
			return type == typeof(AssetBundleManifest) ? new AssetBundleManifest() : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle
		{
			get { return null; }
		}
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset
		{
			get { return isDone ? m_Asset : null; }
		}
	}

	public class AssetBundleManifest : Object
	{
		public string[] GetAllAssetBundlesWithVariant()
		{
			return new string[0];
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			return new string[0];
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return new Hash128();
		}
	}

	public sealed class Caching
	{
		public static bool ready
		{
			get { return true; }
		}

		public static bool enabled { get; set; } = true;

		/// <summary>Nothing is cached: cleaning always succeeds.</summary>
		public static bool CleanCache()
		{
			return true;
		}

		public static bool IsVersionCached(string url, Hash128 hash)
		{
			return false;
		}
	}
}
