using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球アセットマネージャクラス.
	/// </summary>
	public class BaseballAssetManager : object
	{
		/// <summary>
		/// ローダーを作成する.
		/// </summary>
		/// <returns></returns>
		public static BaseLoader Create()
		{
			// Always returns a Resources loader, so paths are relative to a Resources folder and
			// given without an extension.
			return new ResourcesLoader();
		}

		/// <summary>
		/// ローダー.
		/// </summary>
		public abstract class BaseLoader
		{
			/// <summary>
			/// 読み込みが終わったかどうか.
			/// </summary>
			/// <value><c>true</c> if is done; otherwise, <c>false</c>.</value>
			public bool isDone { get; protected set; }

			/// <summary>
			/// アセットを取得する.
			/// </summary>
			/// <returns>The asset.</returns>
			/// <typeparam name="T">The 1st type parameter.</typeparam>
			public T GetAsset<T>() where T : UnityEngine.Object { return asset as T; }

			/// <summary>
			/// 非同期で読み込み.
			/// </summary>
			/// <returns></returns>
			/// <param name="assetPath"></param>
			/// <typeparam name="T"></typeparam>
			public abstract IEnumerator LoadAsync<T>(string assetPath) where T : UnityEngine.Object;

			/// <summary>
			/// 非同期で読み込み.
			/// 読み込みが終わったかどうか.
			/// </summary>
			/// <typeparam name="T">The type parameter.</typeparam>
			/// <param name="result">リザルト</param>
			/// <param name="assetPath">アセットパス</param>
			public abstract IEnumerator LoadAsync<T>(IDictionary<string, T> result, List<string> assetPath) where T : UnityEngine.Object;

			/// <summary>
			/// アセット.
			/// </summary>
			protected UnityEngine.Object asset;
		}

		/// <summary>
		/// ローダー.
		/// </summary>
		public class ResourcesLoader : BaseLoader
		{
			/// <summary>
			/// 非同期で読み込み.
			/// </summary>
			/// <param name="assetPath">アセットパス</param>
			/// <typeparam name="T">型</typeparam>
			public override IEnumerator LoadAsync<T>(string assetPath)
			{
				// The loading indicator is shown before the request and hidden after it, one show
				// for each hide per single-asset load.
				MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);
				ResourceRequest request = Resources.LoadAsync(assetPath, typeof(T));
				yield return request;
				// Null when nothing at the path matches T, and GetAsset then returns null.
				asset = request.asset;

				// Set to true and never reset, so after the first load it stays true for later
				// loads on the same loader.
				isDone = true;
				MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
			}

			/// <summary>
			/// 非同期で読み込み.
			/// </summary>
			/// <typeparam name="T">型</typeparam>
			/// <param name="result">リザルト</param>
			/// <param name="assetPath">アセットパス</param>
			public override IEnumerator LoadAsync<T>(IDictionary<string, T> result, List<string> assetPath)
			{
				// 読み込み
				foreach (string path in assetPath)
				{
					ResourceRequest request = Resources.LoadAsync(path, typeof(T));
					yield return request;
					T asset = request.asset as T;
					// Missing assets and repeated paths are skipped, and entries already in result
					// are never replaced. This overload does not show the loading indicator.
					if (asset != null && !result.ContainsKey(path))
					{
						result.Add(path, asset);
					}
				}
			}
		}
	} // BaseballAssetManager
} // Zentenix
