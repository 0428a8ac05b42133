/*
 * Downloads a banner image once into a per-scene folder under the temporary cache path, then reads
 * it back from that file and queues the bytes for Update, which decodes them into a texture on the
 * target UITexture. SetBanner runs the coroutine on ApplicationCore's instance. A static flag
 * allows only one cache read at a time, so other coroutines wait frame by frame until it clears.
 * DeleteBannerNotInList removes the files in a scene folder whose names are not among the given
 * URLs.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix {
	/// <summary>
	/// バナー機能管理クラス
	/// 各シーンに置くことで、バナー設定画面でURLを設定していれば、
    /// ダウンロードし、日付指定があればその日付に表示を切り替えることが可能となる。
	/// </summary>
	public class BannerManager : MonoBehaviourSingleton<BannerManager> {

		/// <summary>
		/// bannerの種類
		/// </summary>
		public enum Scene {
			Top, 
			Tournament,
			LoginBonus,
			Scout,
			ExciteMatch,
			GekitoJapan,
			Gacha,
			TrainingCamp,
			DreamScout,
			Shop,
			FlexibleSecretary,
			OwnerGuild,
			GuildGvG,
			TipsDialog,
		}

        /// <summary>
        /// 読み込みBANNER情報
        /// </summary>
        class RequestBannerInfo {
            /// <summary>request</summary>
            public CriFsLoadFileRequest request;
            /// <summary>texture</summary>
            public UITexture texture;
            /// <summary>コンストラクタ</summary>
            public RequestBannerInfo(CriFsLoadFileRequest req, UITexture tex){
                request = req;
                texture = tex;
            }
        }

		/// <summary>
		/// 保存ディレクトリ
		/// </summary>
		const string top_path = "Banner/";
		/// <summary>
		/// Every Scene value has a subfolder here; a scene left out of this map would make the path
		/// lookups throw KeyNotFoundException.
		/// </summary>
		Dictionary<Scene, string> dicCacheDir = new Dictionary<Scene, string>{
           	{ Scene.Top, "topBanner/" },
           	{ Scene.Tournament, "tournamentBanner/" },
           	{ Scene.LoginBonus, "loginBonusBanner/" },
           	{ Scene.GekitoJapan, "gekitoJapanBanner/" },
           	{ Scene.Scout, "scout/" },
           	{ Scene.ExciteMatch, "exciteMatch/" },
           	{ Scene.Gacha, "gacha/" },
           	{ Scene.TrainingCamp, "trainingCampBanner/" },
			{ Scene.DreamScout, "dreamScout/" },
			{ Scene.Shop, "shop/" },
			{ Scene.FlexibleSecretary, "flexibleSecretary/" },
			{ Scene.OwnerGuild, "ownerguild/" },
			{ Scene.GuildGvG, "guildgvg/" },
			{ Scene.TipsDialog, "tipsDialog/" },
		};
        /// <summary>
        /// Filled by the coroutine once a cache read succeeds and drained by Update on a later
        /// frame; each entry holds the finished read request and the texture to fill.
        /// </summary>
        List<RequestBannerInfo> requestBannerInfoList = new List<RequestBannerInfo>();

        /// <summary>読み込み中（アセットインポートしながら読み込まないように）</summary>
        static bool loadnig = false;

		// Use this for initialization
		void Start () {
            // The flag is static, so it is cleared on start in case an earlier load left it set.
            loadnig = false;
			DontDestroyOnLoad(this);
		}

        void Update()
        {
            if (requestBannerInfoList.Count <= 0)
            {
                // なにもないのでbreak;
                return;
            }
            
            // 読み込み完了後のデータ取得
            for (int i = 0; i < requestBannerInfoList.Count; i++)
            {
                // The 2x2 size is only a starting point: LoadImage replaces size and format with
                // those of the decoded image, and its true argument marks the texture non-readable
                // after upload.
                Texture2D texture = new Texture2D (2, 2, TextureFormat.ARGB32, false, false);
                texture.LoadImage(requestBannerInfoList[i].request.bytes, true);
                requestBannerInfoList[i].texture.mainTexture = texture;
            }
            requestBannerInfoList.Clear();

        }

		public Coroutine SetBanner(UITexture texture, Scene scene, string file_path ) {
			return ApplicationCore.Instance.StartCoroutine(CoLoadFromCacheOrDownload(texture, scene, file_path));
		}

		public void DeleteBannerNotInList(Scene scene, List<string> _url_list) {
			var _file_list = new List<string>();
			if(_url_list != null && _url_list.Count > 0 ) {
				// Builds the same full paths the coroutine writes to, because DeleteBanner keeps
				// only exact string matches against Directory.GetFiles output; a null or empty URL
				// list leaves the keep list empty, so every file in the scene folder is deleted.
				string _path = Path.Combine( Application.temporaryCachePath, top_path + dicCacheDir [scene] );
				foreach(var url in _url_list) {
					string _filePath = Path.Combine( _path, Path.GetFileName(url));
					_file_list.Add(_filePath);
				}
			}
			DeleteBanner(scene, _file_list);
		}

		private IEnumerator CoLoadFromCacheOrDownload(UITexture texture, Scene scene, string url) {
			// The cache key is only the URL's last path segment, so two URLs with the same file
			// name share one cache file within a scene.
			string filename = Path.GetFileName(url);
			string path = Path.Combine(Application.temporaryCachePath, top_path + dicCacheDir[scene]);
			// ファイルのキャッシュ用のDirectoryがない場合は生成
			if(!Directory.Exists(path))	{
				Directory.CreateDirectory(path);
			}

			// キャッシュの保存パスを取得しています。
			path = Path.Combine(path, filename);
			// The spinner is created before any wait and removed only at the end of the coroutine.
			AppUIProcessingIcon processingIcon = AppUIProcessingIcon.Create(texture.gameObject);

			// 画像を保存しておくfileが存在しなければ、サーバーから取得しにくる。
			if (!File.Exists(path)) {
				// 存在しないので、ダウンロードに行く
				WWWExtend download = new WWWExtend(url);
				// Polls once per frame until the download finishes or its timeout check passes.
				while (!download.isDone && !download.IsTimeout())
					yield return null;
				
				if(download.IsTimeout()) {
					// タイムアウトしたので保存しない
				} else if(!string.IsNullOrEmpty(download.error)) {
					// エラーが出ているので、保存せずに処理続行
				} else {
					// A decoded image of at most 8 by 8 pixels is treated as an error image and is
					// not cached, so the next call downloads it again.
					var isErrorTexture = download.texture 
						&& download.texture.width <= 8 
						&& download.texture.height <= 8;
					// サーバーから読み込んだ画像ファイルを生成したキャッシュパスに保存しています。
					// ファイルがなければ保存、０なら保存しない
					if (!File.Exists(path) && !isErrorTexture)
					{
						try
						{
							// CreateNew throws if the file appeared in the meantime; the catch
							// below logs the message and skips caching.
							using (FileStream fileStream = new FileStream(path, FileMode.CreateNew,FileAccess.Write)) 
							{
								fileStream.Write(download.bytes, 0, download.bytes.Length);
								fileStream.Close();
							}   
						}
						catch(System.Exception e )
						{
							Debug.LogError(e.Message);

							// 保存ファイルの作成に失敗してしまうので、保存はしない。
						}
					}
				}
				if(download!=null)
				{
					download.Dispose();
					download=null;
					}
			}

            // A failed or timed-out download still falls through to this read of the cache path; a
            // read error then leaves the texture untouched through the request.error check.
            while (loadnig)
            {
                // 重複して処理しないように待つ
                yield return null;
            }

            loadnig = true;
			CriFsLoadFileRequest request = CriFsUtility.LoadFile(path, 1048576);

			yield return request.WaitForDone(this);

			// finish にチェックが入っていても読み込みエラーの可能性があります。
			if (!string.IsNullOrEmpty(request.error)) {
				// 読み込みエラーのため何もしない
			} else {
                // With a null texture the read data is simply dropped.
                if (texture != null)
                {
                    requestBannerInfoList.Add(new RequestBannerInfo(request, texture));
                }
            }

            loadnig = false;
            AppUIProcessingIcon.Destroy(processingIcon);
            processingIcon = null;
		}

		private void DeleteBanner(Scene scene, List<string> url_list) {
			string _path = Path.Combine( Application.temporaryCachePath, top_path + dicCacheDir [scene] );
			if(!Directory.Exists (_path) ) {
				return;
			}
			string[] _files = Directory.GetFiles (_path);
			foreach(var file in _files) {
				if(url_list != null && url_list.Count > 0 && url_list.Exists( x => x == file ) ) {
					continue;
				}
				File.Delete(file);
			}
		}
	}
}
