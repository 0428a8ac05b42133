/*
 * A login step that makes sure the asset bundles needed at startup are in the local cache before
 * the flow continues. When its start tweens finish, CoLoadAsset initialises the connection, loads
 * a platform-specific list of startup bundles and preloads master data. It then downloads each
 * listed bundle that is not cached, driving a progress bar by size and count. Tip and loading
 * displays wrap the whole run, and OnFinished is raised at the end whether or not a list was
 * found.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 起動時のアセットバンドルファイルが必要なものが合った場合ダウンロードを行う。
/// </summary>
namespace Zentenix.LoginNew.Sequence
{
	[Serializable]
	public class AssetDownloadSequence : SequenceBase
	{
		/// <summary>
		/// There are three list bundle names, for desktop, mobile and Apple. CoLoadAsset picks one
		/// using Application.isMobilePlatform and the Apple flag.
		/// </summary>
		public const string StartupFileListAssetBundleName = "AssetBundleStartupFileList";
		public const string StartupFileListAssetBundleNameMobile = "AssetBundleStartupFileListMobile";
		public const string StartupFileListAssetBundleNameApple = "AssetBundleStartupFileListApple";
		private const int PROGRESS_UPDATE_RATIO = 10;

		protected override void Awake()
		{
			this.Id = Sequences.AssetDownload;
			base.Awake();
		}

		/// <summary>
		/// Overrides the base hook so that finishing the start tweens begins the download instead
		/// of finishing the step at once.
		/// </summary>
		public override void startPlayTween_onFinished()
		{
			base.StartCoroutine(this.CoLoadAsset());
		}

		private IEnumerator CoLoadAsset()
		{
			// ロード開始時にはロード前トナメ画面を出す
			ProgressHelper.BeginTips();
			// スタート画面のプログレスバー表示オン
			ProgressHelper.BeginLoading(false);
			// 処理開始するよ～系のを出しておく
			yield return StartCoroutine(MonoBehaviourSingleton<SystemSetting>.Instance.CoInitializeConnection());

			var loader = AssetLoader.Create();

			// ダウンロードが必要なAssetBundleの情報
			if (Application.isMobilePlatform)
			{
				if (MonoBehaviourSingleton<SystemSetting>.Instance.isAppleVersion)
				{
					// スマートフォン(Apple)版
					var startupFilesLoader = loader.LoadAsync<AssetLogList>(AssetLoader.Type.Spec, StartupFileListAssetBundleNameApple);
					yield return startupFilesLoader;
				}
				else
				{
					// スマートフォン版
					var startupFilesLoader = loader.LoadAsync<AssetLogList>(AssetLoader.Type.Spec, StartupFileListAssetBundleNameMobile);
					yield return startupFilesLoader;
				}
			}
			else
			{
				// PC版
				var startupFilesLoader = loader.LoadAsync<AssetLogList>(AssetLoader.Type.Spec, StartupFileListAssetBundleName);
				yield return startupFilesLoader;
			}

			// The list is read out before UnLoadAll frees the loader's bundles. A null or empty
			// list skips all downloading.
			var list = loader.GetAsset<AssetLogList>();
			loader.UnLoadAll();

			// マスターを手動で取得する暫定対応。本来は AssetLoader で通過させる筈
			yield return ApplicationCore.Instance.PreloadMasterData();

			// ハードコードではなく一時ファイルで起動時に最低限必要になるアセットバンドルを列挙した リストアセットバンドル があったならば
			if (list != null && list.list != null && list.list.Count > 0)
			{
				// AssetBundleDownload総サイズ
				int total_size = 0;

				// The sizes are summed first so the progress bar has a total. total_size is an
				// int, so the listed sizes must fit within int range together.
				foreach(var data in list.list)
				{
					// AssetBundle予定サイズ合算
					total_size += data.size;
				}

				// プログレスバー処理に基準を渡す
				ProgressHelper.InitProgressBar(total_size, list.list.Count);

				// ダウンロードによる進行を表示する系処理スタート
				ProgressHelper.BeginLoading(true);

				// ダウンロードプログレスカウント用
				int load_size = 0;
				int load_count = 0;

				// ダウンロードリストを振り分け順に回収
				foreach (var data in list.list)
				{
					// キャッシュ済みでなければダウンロードする
					if (!MonoBehaviourSingleton<AssetBundleManager>.Instance.IsVersionCached(data.AssetType, data.AssetName))
					{
						// アセットバンドルのダウンロード
						yield return MonoBehaviourSingleton<AssetBundleManager>.Instance.DownloadAssetBundle(
							data.AssetType,
							data.AssetName);
					}
					else if (load_count % Mathf.Max(1, list.list.Count / PROGRESS_UPDATE_RATIO) == 0)
					{
						// プログレスの表示が止まる時にGC以外をさせないように10進行に1回休む
						yield return null;
					}

					// A cached entry yields one frame only when load_count is a multiple of max(1,
					// count / 10): with 250 entries that is every 25th entry, and with 5 entries
					// it is every entry. Progress counts every entry, downloaded or cached, so the
					// bar ends at total_size and at the list count.
					load_size += data.size;
					load_count++;

					// ローディングゲージの進行度を反映
					ProgressHelper.SetProgressBarValue(load_size, load_count);
				}

				// キャッシュディレクトリにバックアップ対象外フラグを設定する
				AssetBundleManager.SetNoBackupFlagForCacheDir();

				// One frame passes after the no-backup flag is set and before the loading gauge is
				// hidden.
				yield return null;
				// ローディングゲージの表示オフ
				ProgressHelper.EndLoading();
			}

			//全て終わり
			ProgressHelper.EndLoading();

			// ロード終了時に自動でロード前トナメ画面を消す
			ProgressHelper.EndTips();

			// Reached on every path that completes this coroutine, so the scene worker moves on
			// even when no bundles were listed.
			OnFinished();
		}

		private void PutMemoryStatus()
		{
			// Logs Mono used and heap sizes, plus total allocated and reserved memory, in KB with
			// percentages. For example, 51200 KB used of a 102400 KB heap prints 50.0%.
			var used = UnityEngine.Profiler.GetMonoUsedSize();
			var heap = UnityEngine.Profiler.GetMonoHeapSize();
			var total = UnityEngine.Profiler.GetTotalAllocatedMemory();
			var reserved = UnityEngine.Profiler.GetTotalReservedMemory();
			var display = string.Format("mono:{0}/{1} kb({2:f1}%) total:{3}/{4} kb({5:f1}%)\n", used / 1024, heap / 1024, 100.0 * used / heap, total / 1024, reserved / 1024, 100.0 * total / reserved);
			Debug.Log("||||||| " + display);
		}
	}
}
