// Stand-in for the Unity engine (UnityEngine.AssetBundle, AssetBundleCreateRequest, AssetBundleManifest, Hash128,
// Caching): plain .NET code so the client runs without the engine. No asset bundles exist in this build: loads give
// no bundle, a bundle holds no assets, the cache holds nothing.
using System;

namespace UnityEngine
{
	public struct Hash128
	{
	}

	public class AssetBundle : Object
	{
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

		/// <summary>A bundle holds no assets.</summary>
		public Object mainAsset
		{
			get { return null; }
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return null;
		}

		/// <summary>Completes on a later frame with no asset.</summary>
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return DeferredOperations.Start(new AssetBundleRequest(), null);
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
		public Object asset
		{
			get { return null; }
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
