// Stand-in for the Unity engine (UnityEngine.AssetBundle, AssetBundleCreateRequest, AssetBundleManifest, Hash128,
// Caching): plain .NET code so the client runs without the engine. No asset bundles exist in this build: a bundle
// that was downloaded is a blank one that holds no assets, except that its AssetBundleManifest reads as a blank
// manifest (no bundles, no dependencies); loads from files or memory give no bundle; the cache holds nothing.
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
			return Blank(typeof(T)) as T;
		}

		/// <summary>Completes on a later frame with no asset (a blank manifest when the manifest is asked for).</summary>
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return DeferredOperations.Start(new AssetBundleRequest { m_Asset = Blank(type) }, null);
		}

		/// <summary>The only asset a blank bundle gives: a blank manifest, when one is asked for.</summary>
		static Object Blank(Type type)
		{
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
