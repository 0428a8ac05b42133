namespace Zentenix
{
	/// <summary>
	/// 野球AssetBundleマネージャクラス.
	/// </summary>
	public class BaseballAssetBundleManager
	{
		/// <summary>
		/// 野球選手用AssetBundleセットアップ.
		/// </summary>
		public static void SetupCharacterAssetBundle()
		{
			// One shared loader is kept until RemoveCharacterAssetBundle; repeated setup calls
			// reuse it.
			if (Loader == null)
			{
				Loader = AssetLoader.Create();
			}
		}

		/// <summary>
		/// 野球選手アセットバンドル解放.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="assetName"></param>
		public static void UnloadCharacterAssetBundle(AssetLoader.Type type, string assetName)
		{
			if (Loader != null)
			{
				// A single asset is unloaded only in AssetBundle mode; in any other mode this does
				// nothing.
				if (Loader.Mode == AssetLoader.LoaderMode.AssetBundle)
				{
					Loader.UnLoad(type, assetName);
				}
			}
		}

		/// <summary>
		/// 野球選手AssetBundle削除.
		/// </summary>
		public static void RemoveCharacterAssetBundle()
		{
			if (Loader != null)
			{
				Loader.UnLoadAll();
			}
			// Cleared so that the next setup creates a fresh loader.
			Loader = null;
		}

		/// <summary>野球選手用ローダー.</summary>
		public static AssetLoader Loader { get; private set; }
	} // BaseballAssetBundleManager
} // Zentenix
