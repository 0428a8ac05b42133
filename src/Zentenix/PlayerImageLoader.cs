using System.Collections;
using UnityEngine;

namespace Zentenix {

/// <summary>
/// プレイヤー画像ローダー.
/// </summary>
public class PlayerImageLoader {
	/// <summary>
	/// ロードタイプ.
	/// </summary>
	public enum LoadType {
		/// <summary>
		/// 大きいの.
		/// </summary>
		Large,

		/// <summary>
		/// 中くらい.
		/// </summary>
		Middle,
	}

	/// <summary>
	/// ファイル名. カードが見つからない場合の投手用大きいファイル名.
	/// </summary>
	public const string NotFoundImageLargePitcher = "L_PITCHER";

	/// <summary>
	/// ファイル名. カードが見つからない場合の内野手用大きいファイル名.
	/// </summary>
	public const string NotFoundImageLargeFielder = "L_FIELDER";

	/// <summary>
	/// 投手用の中ファイル名.
	/// </summary>
	public const string NotFoundImageMiddlePitcher = "M_PITCHER";

	/// <summary>
	/// ファイル名. カードが見つからない場合の内野手用中くらいファイル名.
	/// </summary>
	public const string NotFoundImageMiddleFielder = "M_FIELDER";

	/// <summary>
	/// 大きい監督1人出すのは手抜き
	/// </summary>
	public const string NotFoundImageLargeManager = "MA_L_NOWPRINTING";

	/// <summary>
	/// ロードタイプ
	/// </summary>
	private LoadType loadType;

	/// <summary>
	/// アセットローダー.
	/// </summary>
	private AssetLoader assetLoader;

	/// <summary>
	/// 画像.
	/// </summary>
	private Texture2D personImage;

	/// <summary>
	/// Gets a value indicating whether this <see cref="PlayerImageLoader"/> is found.
	/// </summary>
	/// <value><c>true</c> if is found; otherwise, <c>false</c>.</value>
	public bool IsFound { get; private set; }

	public PlayerImageLoader() {
	}
	/// <summary>
	/// プレイヤーローダ生成
	/// </summary>
	/// <returns>The create.</returns>
	public static PlayerImageLoader Create() {
		// Loaders must come from Create; the bare constructor leaves assetLoader null, and loading
		// then throws.
		return new PlayerImageLoader(){ assetLoader = AssetLoader.Create() };
	}

	/// <summary>
	/// 非同期で読み込み.
	/// </summary>
	/// <returns>Coroutine.</returns>
	/// <param name="type">取得タイプ.</param>
	/// <param name="spec">選手情報.</param>
	public Coroutine LoadAsync(LoadType type, PlayerSpec spec, bool myself) {
		return StartCoroutine (CoLoadAsync(type, spec, myself));
	}

	/// <summary>
	/// 非同期で読み込み. コルーチン.
	/// </summary>
	/// <returns>The async.</returns>
	/// <param name="type">Type.</param>
	/// <param name="spec">Spec.</param>
	private IEnumerator CoLoadAsync(LoadType type, PlayerSpec spec, bool myself) {
		AssetLoader.Type assetLoaderType;
		string assetName;
		string notFoundAssetName;

		switch (type) {
		case LoadType.Large:
			assetLoaderType = AssetLoader.Type.PlayerImageLarge;
			// myself is passed to the spec to choose which card image name is used.
			assetName = spec.GetBigCard(myself);
			notFoundAssetName = spec.IsPitcher() ? NotFoundImageLargePitcher : NotFoundImageLargeFielder;
			break;
		case LoadType.Middle:
			assetLoaderType = AssetLoader.Type.PlayerImageMiddle;
			assetName = spec.GetMiddleCard(myself);
			notFoundAssetName = spec.IsPitcher() ? NotFoundImageMiddlePitcher : NotFoundImageMiddleFielder;
			break;
		default :
			yield break;
		}


		yield return StartCoroutine (CoLoadAsync (assetLoaderType, assetName, notFoundAssetName));
	}

	/// <summary>
	/// 非同期で読み込み.
	/// </summary>
	/// <returns>Coroutine.</returns>
	/// <param name="type">取得タイプ.</param>
	/// <param name="spec">監督情報.</param>
	public Coroutine LoadAsync(LoadType type, ManagerSpec spec) {
		return StartCoroutine (CoLoadAsync(type, spec));
	}

	/// <summary>
	/// 非同期で読み込み. コルーチン.
	/// </summary>
	/// <returns>The async.</returns>
	/// <param name="type">Type.</param>
	/// <param name="spec">Spec.</param>
	private IEnumerator CoLoadAsync(LoadType type, ManagerSpec spec) {
		AssetLoader.Type assetLoaderType;
		string assetName;
		string notFoundAssetName;

		// Managers only have a large image; any other load type ends without loading anything,
		// leaving IsFound false.
		switch (type) {
		case LoadType.Large:
			assetLoaderType = AssetLoader.Type.PlayerImageLarge;
			assetName = spec.BigCard;
			notFoundAssetName = NotFoundImageLargeManager;
			break;
		default :
			yield break;
		}

		yield return StartCoroutine (CoLoadAsync (assetLoaderType, assetName, notFoundAssetName));
	}

	/// <summary>
	/// 非同期で読み込み. コルーチン.
	/// </summary>
	/// <returns>The async.</returns>
	/// <param name="assetLoaderType">Asset loader type.</param>
	/// <param name="assetName">Asset name.</param>
	/// <param name="notFoundAssetName">Not found asset name.</param>
	private IEnumerator CoLoadAsync(AssetLoader.Type assetLoaderType, string assetName, string notFoundAssetName) {
		// IsFound is reset on every load and only becomes true when the requested image itself
		// loads.
		IsFound = false;

		// A null or empty name skips straight to the placeholder.
		if (!string.IsNullOrEmpty(assetName)) {
			yield return assetLoader.LoadAsync<Texture2D>(assetLoaderType, assetName);
			personImage = assetLoader.GetAsset<Texture2D>();
		}

		// personImage is not cleared before loading, so an image from an earlier load on this
		// loader is kept when the name is empty, and the placeholder is then not loaded.
		if (personImage == null) {
			// On fallback IsFound stays false even when the placeholder loads.
			yield return assetLoader.LoadAsync<Texture2D>(assetLoaderType, notFoundAssetName);
			personImage = assetLoader.GetAsset<Texture2D>();
		} else {
			IsFound = true;
		}
	}

	/// <summary>
	/// 画像の取得.
	/// </summary>
	/// <returns>The image.</returns>
	public Texture2D GetImage() {
		return personImage;
	}

	/// <summary>
	/// アンロードする.
	/// </summary>
	public void UnLoadAll() {
		assetLoader.UnLoadAll();
	}

	/// <summary>
	/// アセットが見つからなかった場合にエラーを出すか設定する
	/// </summary>
	/// <param name="required">If set to <c>true</c>.</param>
	public void RequireNotFoundError(bool required) {
		if (assetLoader != null) {
			assetLoader.RequireNotFoundError = required;
		}
	}

	private Coroutine StartCoroutine(IEnumerator ie) {
		// Coroutines run on the shared AssetManager object, since this class is not a
		// MonoBehaviour.
		return MonoBehaviourSingleton<AssetManager>.Instance.StartCoroutine(ie);
	}
}

}//namespace Zentenix
