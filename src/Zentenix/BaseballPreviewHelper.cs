/*
 * Creates and destroys the preview character through coroutines run on the ApplicationCore
 * instance. Create fills a parameter object with the fixed preview player spec, picks a prefab by
 * body type, pants length and platform, then loads and instantiates it and hands the parameters to
 * its BaseballPreviewCharacter component. A static counter tracks loads in progress, and Destroy
 * waits until it reaches zero before it destroys the object and unloads unused assets.
 */
using UnityEngine;
using System.Collections;
using System;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Zentenix.Baseball;

namespace Zentenix {

public class BaseballPreviewHelper {

	public const int previewCardId = 100003;		// プレビューモデルのキャラID決め打ち

	private static int loadingCount = 0;			// ロード中のプレビュー数 (ロード中に破棄するとノイズの原因になるため)
	public const bool backgroundLoading = true;	// アセットロードをバックグラウンド化するかどうか

	/// <summary>
	/// プレビュー作成
	/// </summary>
	/// <param name="uniform"></param>
	/// <param name="teamSide"></param>
	/// <param name="callback"></param>
	/// <returns>コールバックを待ちたくない時に使う戻り値。待たなくてよいダミーデータ</returns>
	public static BaseballPreviewCharacter.Param Create(UniformInfo uniform, int teamLogo, ConstBaseballCommon.TeamSide teamSide, Action<BaseballPreviewCharacter> callback) {

		// The param is returned before loading finishes, so its preview field is still null to any
		// caller that reads it straight away.
		BaseballPreviewCharacter.Param param = new BaseballPreviewCharacter.Param();
		param.uniform = uniform;
		param.playerSpec = ApplicationModel.Instance.GetPlayerSpec(previewCardId);
		param.role = ConstBaseballScene.Role.First;
		param.teamSide = teamSide;
		param.callback = callback;
		param.teamLogo = teamLogo;

		Create(param);

		return param;
	}

	public static void Create(BaseballPreviewCharacter.Param p) {
		ApplicationCore.Instance.StartCoroutine(CoCreate(p));
	}

	public static void Destroy(BaseballPreviewCharacter.Param preview) {
		ApplicationCore.Instance.StartCoroutine(CoDestroy(preview));
	}

	private static IEnumerator CoCreate(BaseballPreviewCharacter.Param p) {
		++loadingCount;

		GameObject obj = null;

		// Weight body types take the _F variants, a long pants hem takes _long and anything else
		// takes _short, while a null spec keeps the plain long prefab. For example, a Weight body
		// with long pants loads BaseballCharacter_Preview_long_F.
		string assetName = "BaseballCharacter_Preview_long";
		if (p.playerSpec != null) {
			if(p.playerSpec.Body == Define.Player.BodyType.Weight) {
				assetName = (p.playerSpec.PantsHem == Define.Player.PantsHemType.Long) ? 
				"BaseballCharacter_Preview_long_F" : "BaseballCharacter_Preview_short_F";
			}
			else {
				assetName = (p.playerSpec.PantsHem == Define.Player.PantsHemType.Long) ? 
				"BaseballCharacter_Preview_long" : "BaseballCharacter_Preview_short";
			}
		}

		BaseballAssetBundleManager.SetupCharacterAssetBundle();
		if(BaseballPlatform.IsMobile) {
			// On mobile the same name with _mobile appended is loaded from the mobile character
			// bundle type.
			yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaMobile, assetName + "_mobile", backgroundLoading);
		} else {
			yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballChara, assetName, backgroundLoading);
		}
		GameObject asset = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();

		// A failed load gives a null asset, which skips instantiation and leads to the error
		// callback below.
		obj = (asset != null) ? (GameObject)GameObject.Instantiate (asset) : null;

		bool error = true;
		if (obj != null) {
			// Parks the instance 10000 units up, away from the rest of the scene.
			obj.transform.position = new Vector3(0, 10000, 0);
			BaseballPreviewCharacter preview = obj.GetComponent<BaseballPreviewCharacter>();
			if (preview != null) {
				preview.SetUniformInfo(p);
				p.preview = preview;
				error = false;
			}
		}
		// Only the failure path calls back here, with null; on success the param is passed to the
		// component through SetUniformInfo.
		if (error && p.callback != null) {
			p.callback(null);
		}

		// Decremented on both paths, so a waiting CoDestroy can go on once every load has
		// finished.
		--loadingCount;
	}

	private static IEnumerator CoDestroy(BaseballPreviewCharacter.Param preview) {
		if (preview == null) {
			yield break;
		}

		// ロード中ならロードが終わるまで待つ。キャラ差分作成途中に破棄するとノイズの原因になる
		while (loadingCount > 0) {
			yield return null;
		}

		if (preview.preview != null) {
			GameObject.Destroy(preview.preview.gameObject);
		}

		// GameObject.Destroy takes effect at the end of the frame, so waiting one frame lets the
		// object be gone before unused assets are unloaded.
		yield return null;

		Resources.UnloadUnusedAssets();
	}
}

}
